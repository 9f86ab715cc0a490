-- Características y sus ligas con líneas, extensiones y artículos: tablas y procedimientos.
CREATE TABLE Caracteristicas (
    Id INT UNSIGNED NOT NULL AUTO_INCREMENT PRIMARY KEY,
    Orden INT UNSIGNED NOT NULL,
    Nombre VARCHAR(100) NOT NULL,
    Valores VARCHAR(1000) NOT NULL,
    Predeterminado VARCHAR(100) NOT NULL,
    CveStatus CHAR(1) NOT NULL DEFAULT 'A',
    ModificadoPor INT UNSIGNED NOT NULL DEFAULT 0
);

CREATE TABLE CaracteristicasLinea (
    IdLinea INT UNSIGNED NOT NULL,
    IdCaracteristica INT UNSIGNED NOT NULL,
    PRIMARY KEY (IdLinea, IdCaracteristica)
);

CREATE TABLE CaracteristicasExtension (
    IdExtension INT UNSIGNED NOT NULL,
    IdCaracteristica INT UNSIGNED NOT NULL,
    PRIMARY KEY (IdExtension, IdCaracteristica)
);

CREATE TABLE CaracteristicasArticulo (
    IdArticulo INT UNSIGNED NOT NULL,
    IdCaracteristica INT UNSIGNED NOT NULL,
    Valor VARCHAR(100) NOT NULL,
    PRIMARY KEY (IdArticulo, IdCaracteristica)
);

DELIMITER //

CREATE PROCEDURE `Caracteristicas.ObtenerPorId`(IN P_Id INT UNSIGNED)
    SELECT * FROM Caracteristicas WHERE Id = P_Id//

CREATE PROCEDURE `Caracteristicas.ObtenerPorNombre`(IN P_Nombre VARCHAR(100))
    SELECT * FROM Caracteristicas WHERE Nombre = P_Nombre ORDER BY Id LIMIT 1//

-- En las listas, '*' acepta cualquier status; P_Pagina cuenta desde 1 y P_Registros 0 da todos.
CREATE PROCEDURE `Caracteristicas.Obtener`(IN P_CveStatus CHAR(1), IN P_Pagina INT UNSIGNED, IN P_Registros INT UNSIGNED)
BEGIN
    DECLARE v_desde BIGINT UNSIGNED DEFAULT (GREATEST(P_Pagina, 1) - 1) * P_Registros;
    DECLARE v_filas BIGINT UNSIGNED DEFAULT IF(P_Registros = 0, ~0, P_Registros);
    SELECT * FROM Caracteristicas WHERE P_CveStatus IN ('*', CveStatus) ORDER BY Orden, Id LIMIT v_desde, v_filas;
END//

CREATE PROCEDURE `Caracteristicas.Buscar`(IN P_Busqueda VARCHAR(100), IN P_CveStatus CHAR(1), IN P_Pagina INT UNSIGNED,
    IN P_Registros INT UNSIGNED)
BEGIN
    DECLARE v_desde BIGINT UNSIGNED DEFAULT (GREATEST(P_Pagina, 1) - 1) * P_Registros;
    DECLARE v_filas BIGINT UNSIGNED DEFAULT IF(P_Registros = 0, ~0, P_Registros);
    SELECT * FROM Caracteristicas WHERE Nombre LIKE CONCAT('%', P_Busqueda, '%') AND P_CveStatus IN ('*', CveStatus)
        ORDER BY Orden, Id LIMIT v_desde, v_filas;
END//

CREATE PROCEDURE `Caracteristicas.ObtenerPorLinea`(IN P_IdLinea INT UNSIGNED, IN P_CveStatus CHAR(1), IN P_Pagina INT UNSIGNED,
    IN P_Registros INT UNSIGNED)
BEGIN
    DECLARE v_desde BIGINT UNSIGNED DEFAULT (GREATEST(P_Pagina, 1) - 1) * P_Registros;
    DECLARE v_filas BIGINT UNSIGNED DEFAULT IF(P_Registros = 0, ~0, P_Registros);
    SELECT c.* FROM Caracteristicas c JOIN CaracteristicasLinea l ON l.IdCaracteristica = c.Id
        WHERE l.IdLinea = P_IdLinea AND P_CveStatus IN ('*', c.CveStatus) ORDER BY c.Orden, c.Id LIMIT v_desde, v_filas;
END//

CREATE PROCEDURE `Caracteristicas.ObtenerPorExtension`(IN P_IdExtension INT UNSIGNED, IN P_CveStatus CHAR(1),
    IN P_Pagina INT UNSIGNED, IN P_Registros INT UNSIGNED)
BEGIN
    DECLARE v_desde BIGINT UNSIGNED DEFAULT (GREATEST(P_Pagina, 1) - 1) * P_Registros;
    DECLARE v_filas BIGINT UNSIGNED DEFAULT IF(P_Registros = 0, ~0, P_Registros);
    SELECT c.* FROM Caracteristicas c JOIN CaracteristicasExtension e ON e.IdCaracteristica = c.Id
        WHERE e.IdExtension = P_IdExtension AND P_CveStatus IN ('*', c.CveStatus) ORDER BY c.Orden, c.Id LIMIT v_desde, v_filas;
END//

-- Las características de un artículo traen el valor que tienen en él.
CREATE PROCEDURE `Caracteristicas.ObtenerPorArticulo`(IN P_IdArticulo INT UNSIGNED, IN P_CveStatus CHAR(1),
    IN P_Pagina INT UNSIGNED, IN P_Registros INT UNSIGNED)
BEGIN
    DECLARE v_desde BIGINT UNSIGNED DEFAULT (GREATEST(P_Pagina, 1) - 1) * P_Registros;
    DECLARE v_filas BIGINT UNSIGNED DEFAULT IF(P_Registros = 0, ~0, P_Registros);
    SELECT c.*, a.Valor FROM Caracteristicas c JOIN CaracteristicasArticulo a ON a.IdCaracteristica = c.Id
        WHERE a.IdArticulo = P_IdArticulo AND P_CveStatus IN ('*', c.CveStatus) ORDER BY c.Orden, c.Id LIMIT v_desde, v_filas;
END//

CREATE PROCEDURE `Caracteristicas.ObtenerPorIdPorArticulo`(IN P_IdArticulo INT UNSIGNED, IN P_IdCaracteristica INT UNSIGNED)
    SELECT c.*, a.Valor FROM Caracteristicas c JOIN CaracteristicasArticulo a ON a.IdCaracteristica = c.Id
        WHERE a.IdArticulo = P_IdArticulo AND c.Id = P_IdCaracteristica//

-- P_Id 0 inserta; otro actualiza. P_Valores trae los valores unidos con "|". Regresa el registro guardado.
CREATE PROCEDURE `Caracteristicas.Guardar`(IN P_Id INT UNSIGNED, IN P_Orden INT UNSIGNED, IN P_Nombre VARCHAR(100),
    IN P_Valores VARCHAR(1000), IN P_Predeterminado VARCHAR(100), IN P_CveStatus CHAR(1), IN P_Usuario INT UNSIGNED)
BEGIN
    IF P_Id = 0 THEN
        INSERT INTO Caracteristicas (Orden, Nombre, Valores, Predeterminado, CveStatus, ModificadoPor)
            VALUES (P_Orden, P_Nombre, P_Valores, P_Predeterminado, P_CveStatus, P_Usuario);
        SET P_Id = LAST_INSERT_ID();
    ELSE
        UPDATE Caracteristicas SET Orden = P_Orden, Nombre = P_Nombre, Valores = P_Valores, Predeterminado = P_Predeterminado,
            CveStatus = P_CveStatus, ModificadoPor = P_Usuario WHERE Id = P_Id;
    END IF;
    SELECT * FROM Caracteristicas WHERE Id = P_Id;
END//

CREATE PROCEDURE `Caracteristicas.Cancelar`(IN P_Id INT UNSIGNED, IN P_Usuario INT UNSIGNED)
BEGIN
    UPDATE Caracteristicas SET CveStatus = 'C', ModificadoPor = P_Usuario WHERE Id = P_Id;
    SELECT * FROM Caracteristicas WHERE Id = P_Id;
END//

-- Ligar dos veces la misma pareja lo rechaza la llave primaria.
CREATE PROCEDURE `Caracteristicas.AgregarLinea`(IN P_IdLinea INT UNSIGNED, IN P_IdCaracteristica INT UNSIGNED)
    INSERT INTO CaracteristicasLinea (IdLinea, IdCaracteristica) VALUES (P_IdLinea, P_IdCaracteristica)//

CREATE PROCEDURE `Caracteristicas.RemoverLinea`(IN P_IdLinea INT UNSIGNED, IN P_IdCaracteristica INT UNSIGNED)
    DELETE FROM CaracteristicasLinea WHERE IdLinea = P_IdLinea AND IdCaracteristica = P_IdCaracteristica//

CREATE PROCEDURE `Caracteristicas.AgregarExtension`(IN P_IdExtension INT UNSIGNED, IN P_IdCaracteristica INT UNSIGNED)
    INSERT INTO CaracteristicasExtension (IdExtension, IdCaracteristica) VALUES (P_IdExtension, P_IdCaracteristica)//

CREATE PROCEDURE `Caracteristicas.RemoverExtension`(IN P_IdExtension INT UNSIGNED, IN P_IdCaracteristica INT UNSIGNED)
    DELETE FROM CaracteristicasExtension WHERE IdExtension = P_IdExtension AND IdCaracteristica = P_IdCaracteristica//

-- Liga la característica al artículo con su valor, o cambia el valor si ya estaba ligada.
CREATE PROCEDURE `Caracteristicas.AgregarArticulo`(IN P_IdArticulo INT UNSIGNED, IN P_IdCaracteristica INT UNSIGNED,
    IN P_Valor VARCHAR(100))
BEGIN
    INSERT INTO CaracteristicasArticulo (IdArticulo, IdCaracteristica, Valor) VALUES (P_IdArticulo, P_IdCaracteristica, P_Valor)
        ON DUPLICATE KEY UPDATE Valor = P_Valor;
    CALL `Caracteristicas.ObtenerPorIdPorArticulo`(P_IdArticulo, P_IdCaracteristica);
END//

CREATE PROCEDURE `Caracteristicas.RemoverArticulo`(IN P_IdArticulo INT UNSIGNED, IN P_IdCaracteristica INT UNSIGNED)
    DELETE FROM CaracteristicasArticulo WHERE IdArticulo = P_IdArticulo AND IdCaracteristica = P_IdCaracteristica//

DELIMITER ;
