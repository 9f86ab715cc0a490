-- Extensiones de una línea: tabla y procedimientos.
CREATE TABLE Extensiones (
    Id INT UNSIGNED NOT NULL AUTO_INCREMENT PRIMARY KEY,
    IdLinea INT UNSIGNED NOT NULL,
    IdCaracteristica INT UNSIGNED NOT NULL,
    Nombre VARCHAR(100) NOT NULL,
    CveEntrega CHAR(1) NOT NULL,
    CveStatus CHAR(1) NOT NULL DEFAULT 'A',
    ModificadoPor INT UNSIGNED NOT NULL DEFAULT 0
);

DELIMITER //

CREATE PROCEDURE `Extensiones.ObtenerPorId`(IN P_Id INT UNSIGNED)
    SELECT * FROM Extensiones WHERE Id = P_Id//

-- P_IdLinea 0 y '*' en una clave aceptan cualquiera; P_Pagina cuenta desde 1 y P_Registros 0 da todos.
CREATE PROCEDURE `Extensiones.Obtener`(IN P_IdLinea INT UNSIGNED, IN P_CveEntrega CHAR(1), IN P_CveStatus CHAR(1),
    IN P_Pagina INT UNSIGNED, IN P_Registros INT UNSIGNED)
BEGIN
    DECLARE v_desde BIGINT UNSIGNED DEFAULT (GREATEST(P_Pagina, 1) - 1) * P_Registros;
    DECLARE v_filas BIGINT UNSIGNED DEFAULT IF(P_Registros = 0, ~0, P_Registros);
    SELECT * FROM Extensiones
        WHERE P_IdLinea IN (0, IdLinea) AND P_CveEntrega IN ('*', CveEntrega) AND P_CveStatus IN ('*', CveStatus)
        ORDER BY Id LIMIT v_desde, v_filas;
END//

-- P_Id 0 inserta; otro actualiza. Regresa el registro guardado.
CREATE PROCEDURE `Extensiones.Guardar`(IN P_Id INT UNSIGNED, IN P_Nombre VARCHAR(100), IN P_IdLinea INT UNSIGNED,
    IN P_IdCaracteristica INT UNSIGNED, IN P_CveEntrega CHAR(1), IN P_CveStatus CHAR(1), IN P_Usuario INT UNSIGNED)
BEGIN
    IF P_Id = 0 THEN
        INSERT INTO Extensiones (IdLinea, IdCaracteristica, Nombre, CveEntrega, CveStatus, ModificadoPor)
            VALUES (P_IdLinea, P_IdCaracteristica, P_Nombre, P_CveEntrega, P_CveStatus, P_Usuario);
        SET P_Id = LAST_INSERT_ID();
    ELSE
        UPDATE Extensiones SET IdLinea = P_IdLinea, IdCaracteristica = P_IdCaracteristica, Nombre = P_Nombre,
            CveEntrega = P_CveEntrega, CveStatus = P_CveStatus, ModificadoPor = P_Usuario WHERE Id = P_Id;
    END IF;
    SELECT * FROM Extensiones WHERE Id = P_Id;
END//

CREATE PROCEDURE `Extensiones.Cancelar`(IN P_Id INT UNSIGNED, IN P_Usuario INT UNSIGNED)
BEGIN
    UPDATE Extensiones SET CveStatus = 'C', ModificadoPor = P_Usuario WHERE Id = P_Id;
    SELECT * FROM Extensiones WHERE Id = P_Id;
END//

DELIMITER ;
