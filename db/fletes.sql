-- Fletes entre ciudades: tablas y procedimientos.
-- Datos: ninguna llamada de la biblioteca escribe las ciudades.
CREATE TABLE Ciudades (
    Id INT UNSIGNED NOT NULL AUTO_INCREMENT PRIMARY KEY,
    Nombre VARCHAR(100) NOT NULL,
    IdEstado INT UNSIGNED NOT NULL,
    IdPais INT UNSIGNED NOT NULL
);

CREATE TABLE Fletes (
    Id INT UNSIGNED NOT NULL AUTO_INCREMENT PRIMARY KEY,
    IdOrigen INT UNSIGNED NOT NULL,
    IdDestino INT UNSIGNED NOT NULL,
    TiempoEntrega INT UNSIGNED NOT NULL,
    Precio DECIMAL(12,2) NOT NULL,
    CveStatus CHAR(1) NOT NULL DEFAULT 'A',
    ModificadoPor INT UNSIGNED NOT NULL DEFAULT 0
);

DELIMITER //

CREATE PROCEDURE `Fletes.ObtenerPorId`(IN P_Id INT UNSIGNED)
    SELECT * FROM VFletes WHERE Id = P_Id//

CREATE PROCEDURE `Fletes.ObtenerPorOrigenDestino`(IN P_IdOrigen INT UNSIGNED, IN P_IdDestino INT UNSIGNED)
    SELECT * FROM VFletes WHERE IdOrigen = P_IdOrigen AND IdDestino = P_IdDestino ORDER BY Id LIMIT 1//

-- Los valores en 0 y '*' en el status aceptan cualquiera; P_Pagina cuenta desde 1 y P_Registros 0 da todos.
CREATE PROCEDURE `Fletes.Obtener`(IN P_IdOrigen INT UNSIGNED, IN P_IdDestino INT UNSIGNED, IN P_TiempoEntrega INT UNSIGNED,
    IN P_Precio DECIMAL(12,2), IN P_CveStatus CHAR(1), IN P_Pagina INT UNSIGNED, IN P_Registros INT UNSIGNED)
BEGIN
    DECLARE v_desde BIGINT UNSIGNED DEFAULT (GREATEST(P_Pagina, 1) - 1) * P_Registros;
    DECLARE v_filas BIGINT UNSIGNED DEFAULT IF(P_Registros = 0, ~0, P_Registros);
    SELECT * FROM VFletes
        WHERE P_IdOrigen IN (0, IdOrigen) AND P_IdDestino IN (0, IdDestino) AND P_TiempoEntrega IN (0, TiempoEntrega)
            AND P_Precio IN (0, Precio) AND P_CveStatus IN ('*', CveStatus)
        ORDER BY Id LIMIT v_desde, v_filas;
END//

-- Como Fletes.Obtener, con el origen y el destino cada uno por ciudad, estado o país.
CREATE PROCEDURE `Fletes.Buscar`(IN P_IdCiudadOrigen INT UNSIGNED, IN P_IdEstadoOrigen INT UNSIGNED, IN P_IdPaisOrigen INT UNSIGNED,
    IN P_IdCiudadDestino INT UNSIGNED, IN P_IdEstadoDestino INT UNSIGNED, IN P_IdPaisDestino INT UNSIGNED,
    IN P_TiempoEntrega INT UNSIGNED, IN P_Precio DECIMAL(12,2), IN P_CveStatus CHAR(1), IN P_Pagina INT UNSIGNED,
    IN P_Registros INT UNSIGNED)
BEGIN
    DECLARE v_desde BIGINT UNSIGNED DEFAULT (GREATEST(P_Pagina, 1) - 1) * P_Registros;
    DECLARE v_filas BIGINT UNSIGNED DEFAULT IF(P_Registros = 0, ~0, P_Registros);
    SELECT * FROM VFletes
        WHERE P_IdCiudadOrigen IN (0, IdOrigen) AND P_IdEstadoOrigen IN (0, IdEstadoOrigen) AND P_IdPaisOrigen IN (0, IdPaisOrigen)
            AND P_IdCiudadDestino IN (0, IdDestino) AND P_IdEstadoDestino IN (0, IdEstadoDestino)
            AND P_IdPaisDestino IN (0, IdPaisDestino) AND P_TiempoEntrega IN (0, TiempoEntrega) AND P_Precio IN (0, Precio)
            AND P_CveStatus IN ('*', CveStatus)
        ORDER BY Id LIMIT v_desde, v_filas;
END//

-- P_Id 0 inserta; otro actualiza. P_Id regresa el id guardado, 0 si no se guardó.
CREATE PROCEDURE `Fletes.Guardar`(INOUT P_Id INT UNSIGNED, IN P_IdOrigen INT UNSIGNED, IN P_IdDestino INT UNSIGNED,
    IN P_TiempoEntrega INT UNSIGNED, IN P_Precio DECIMAL(12,2), IN P_CveStatus CHAR(1), IN P_Usuario INT UNSIGNED)
BEGIN
    IF P_Id = 0 THEN
        INSERT INTO Fletes (IdOrigen, IdDestino, TiempoEntrega, Precio, CveStatus, ModificadoPor)
            VALUES (P_IdOrigen, P_IdDestino, P_TiempoEntrega, P_Precio, P_CveStatus, P_Usuario);
        SET P_Id = LAST_INSERT_ID();
    ELSE
        UPDATE Fletes SET IdOrigen = P_IdOrigen, IdDestino = P_IdDestino, TiempoEntrega = P_TiempoEntrega, Precio = P_Precio,
            CveStatus = P_CveStatus, ModificadoPor = P_Usuario WHERE Id = P_Id;
        SET P_Id = IFNULL((SELECT Id FROM Fletes WHERE Id = P_Id), 0);
    END IF;
END//

-- Falla si ningún flete tiene ese id, para que TryCommit responda false.
CREATE PROCEDURE `Fletes.Cancelar`(IN P_Id INT UNSIGNED, IN P_Usuario INT UNSIGNED)
BEGIN
    IF NOT EXISTS (SELECT 1 FROM Fletes WHERE Id = P_Id) THEN
        SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'No existe el flete';
    END IF;
    UPDATE Fletes SET CveStatus = 'C', ModificadoPor = P_Usuario WHERE Id = P_Id;
END//

DELIMITER ;
