-- Líneas: tabla y procedimientos.
CREATE TABLE Lineas (
    Id INT UNSIGNED NOT NULL AUTO_INCREMENT PRIMARY KEY,
    Nombre VARCHAR(100) NOT NULL,
    CveTipo CHAR(1) NOT NULL,
    OrigenPrecio VARCHAR(20) NOT NULL,
    CveStatus CHAR(1) NOT NULL DEFAULT 'A',
    ModificadoPor INT UNSIGNED NOT NULL DEFAULT 0
);

DELIMITER //

CREATE PROCEDURE `Lineas.ObtenerPorId`(IN P_Id INT UNSIGNED)
    SELECT * FROM Lineas WHERE Id = P_Id//

-- '*' en una clave acepta cualquiera; P_Pagina cuenta desde 1 y P_Registros 0 da todos.
CREATE PROCEDURE `Lineas.Obtener`(IN P_CveTipo CHAR(1), IN P_CveStatus CHAR(1), IN P_Pagina INT UNSIGNED, IN P_Registros INT UNSIGNED)
BEGIN
    DECLARE v_desde BIGINT UNSIGNED DEFAULT (GREATEST(P_Pagina, 1) - 1) * P_Registros;
    DECLARE v_filas BIGINT UNSIGNED DEFAULT IF(P_Registros = 0, ~0, P_Registros);
    SELECT * FROM Lineas WHERE P_CveTipo IN ('*', CveTipo) AND P_CveStatus IN ('*', CveStatus)
        ORDER BY Id LIMIT v_desde, v_filas;
END//

-- P_Id 0 inserta; otro actualiza. Regresa el registro guardado.
CREATE PROCEDURE `Lineas.Guardar`(IN P_Id INT UNSIGNED, IN P_Nombre VARCHAR(100), IN P_CveTipo CHAR(1), IN P_OrigenPrecio VARCHAR(20),
    IN P_CveStatus CHAR(1), IN P_Usuario INT UNSIGNED)
BEGIN
    IF P_Id = 0 THEN
        INSERT INTO Lineas (Nombre, CveTipo, OrigenPrecio, CveStatus, ModificadoPor)
            VALUES (P_Nombre, P_CveTipo, P_OrigenPrecio, P_CveStatus, P_Usuario);
        SET P_Id = LAST_INSERT_ID();
    ELSE
        UPDATE Lineas SET Nombre = P_Nombre, CveTipo = P_CveTipo, OrigenPrecio = P_OrigenPrecio, CveStatus = P_CveStatus,
            ModificadoPor = P_Usuario WHERE Id = P_Id;
    END IF;
    SELECT * FROM Lineas WHERE Id = P_Id;
END//

CREATE PROCEDURE `Lineas.Cancelar`(IN P_Id INT UNSIGNED, IN P_Usuario INT UNSIGNED)
BEGIN
    UPDATE Lineas SET CveStatus = 'C', ModificadoPor = P_Usuario WHERE Id = P_Id;
    SELECT * FROM Lineas WHERE Id = P_Id;
END//

DELIMITER ;
