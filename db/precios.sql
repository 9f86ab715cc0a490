-- Listas de precios, precios de artículos, cambios de precio, costos y descuentos: tablas y
-- procedimientos.
CREATE TABLE Precios (
    Id INT UNSIGNED NOT NULL AUTO_INCREMENT PRIMARY KEY,
    Nombre VARCHAR(100) NOT NULL,
    CveTipo CHAR(1) NOT NULL,
    CveStatus CHAR(1) NOT NULL DEFAULT 'A',
    ModificadoPor INT UNSIGNED NOT NULL DEFAULT 0
);

-- Lo escribe sólo la aplicación de un cambio de precio.
CREATE TABLE ArticulosPrecio (
    IdRegion INT UNSIGNED NOT NULL,
    IdArticulo INT UNSIGNED NOT NULL,
    IdPrecio INT UNSIGNED NOT NULL,
    Importe DECIMAL(12,2) NOT NULL,
    PRIMARY KEY (IdRegion, IdArticulo, IdPrecio)
);

-- CveStatus: P pendiente, A aplicado, C cancelado. AplicadoPor es quien lo aplicó o lo canceló.
CREATE TABLE ArticulosCambioPrecio (
    Id INT UNSIGNED NOT NULL AUTO_INCREMENT PRIMARY KEY,
    IdRegion INT UNSIGNED NOT NULL,
    IdArticulo INT UNSIGNED NOT NULL,
    IdPrecio INT UNSIGNED NOT NULL,
    Importe DECIMAL(12,2) NOT NULL,
    Fecha DATE NOT NULL,
    CveStatus CHAR(1) NOT NULL DEFAULT 'P',
    CreadoPor INT UNSIGNED NOT NULL,
    AplicadoPor INT UNSIGNED NULL
);

-- Datos: ninguna llamada de la biblioteca los escribe.
CREATE TABLE ArticulosCosto (
    IdArticulo INT UNSIGNED NOT NULL PRIMARY KEY,
    Costo DECIMAL(12,2) NOT NULL
);

CREATE TABLE Descuentos (
    Id INT UNSIGNED NOT NULL AUTO_INCREMENT PRIMARY KEY,
    Nombre VARCHAR(100) NOT NULL
);

CREATE TABLE DescuentosArticulo (
    IdDescuento INT UNSIGNED NOT NULL,
    IdArticulo INT UNSIGNED NOT NULL,
    PRIMARY KEY (IdDescuento, IdArticulo)
);

-- Las listas de precios que abarca cada política de precios.
CREATE TABLE PoliticasPrecio (
    IdPolitica INT UNSIGNED NOT NULL,
    IdPrecio INT UNSIGNED NOT NULL,
    PRIMARY KEY (IdPolitica, IdPrecio)
);

DELIMITER //

CREATE PROCEDURE `Precios.ObtenerPorId`(IN P_Id INT UNSIGNED)
    SELECT * FROM Precios WHERE Id = P_Id//

-- '*' en una clave acepta cualquiera; P_Pagina cuenta desde 1 y P_Registros 0 da todos.
CREATE PROCEDURE `Precios.Obtener`(IN P_CveTipo CHAR(1), IN P_CveStatus CHAR(1), IN P_Pagina INT UNSIGNED, IN P_Registros INT UNSIGNED)
BEGIN
    DECLARE v_desde BIGINT UNSIGNED DEFAULT (GREATEST(P_Pagina, 1) - 1) * P_Registros;
    DECLARE v_filas BIGINT UNSIGNED DEFAULT IF(P_Registros = 0, ~0, P_Registros);
    SELECT * FROM Precios WHERE P_CveTipo IN ('*', CveTipo) AND P_CveStatus IN ('*', CveStatus)
        ORDER BY Id LIMIT v_desde, v_filas;
END//

-- P_Id 0 inserta; otro actualiza. Regresa el registro guardado.
CREATE PROCEDURE `Precios.Guardar`(IN P_Id INT UNSIGNED, IN P_Nombre VARCHAR(100), IN P_CveTipo CHAR(1), IN P_CveStatus CHAR(1),
    IN P_Usuario INT UNSIGNED)
BEGIN
    IF P_Id = 0 THEN
        INSERT INTO Precios (Nombre, CveTipo, CveStatus, ModificadoPor) VALUES (P_Nombre, P_CveTipo, P_CveStatus, P_Usuario);
        SET P_Id = LAST_INSERT_ID();
    ELSE
        UPDATE Precios SET Nombre = P_Nombre, CveTipo = P_CveTipo, CveStatus = P_CveStatus, ModificadoPor = P_Usuario WHERE Id = P_Id;
    END IF;
    SELECT * FROM Precios WHERE Id = P_Id;
END//

CREATE PROCEDURE `Precios.Cancelar`(IN P_Id INT UNSIGNED, IN P_Usuario INT UNSIGNED)
BEGIN
    UPDATE Precios SET CveStatus = 'C', ModificadoPor = P_Usuario WHERE Id = P_Id;
    SELECT * FROM Precios WHERE Id = P_Id;
END//

-- Sin precio, O_Precio conserva el valor con que llegó.
CREATE PROCEDURE `ArticulosPrecio.Obtener`(IN P_IdRegion INT UNSIGNED, IN P_IdArticulo INT UNSIGNED, IN P_IdPrecio INT UNSIGNED,
    INOUT O_Precio DECIMAL(12,2))
    SET O_Precio = IFNULL((SELECT Importe FROM ArticulosPrecio
        WHERE IdRegion = P_IdRegion AND IdArticulo = P_IdArticulo AND IdPrecio = P_IdPrecio), O_Precio)//

-- P_IdRegion 0 y '*' en una clave aceptan cualquiera; tipo y status son los de la lista de precios.
CREATE PROCEDURE `ArticulosPrecio.ObtenerPorArticulo`(IN P_IdArticulo INT UNSIGNED, IN P_IdRegion INT UNSIGNED, IN P_CveTipo CHAR(1),
    IN P_CveStatus CHAR(1))
    SELECT a.* FROM ArticulosPrecio a JOIN Precios p ON p.Id = a.IdPrecio
        WHERE a.IdArticulo = P_IdArticulo AND P_IdRegion IN (0, a.IdRegion) AND P_CveTipo IN ('*', p.CveTipo)
            AND P_CveStatus IN ('*', p.CveStatus)
        ORDER BY a.IdRegion, a.IdPrecio//

-- Primero los artículos que cumplen los filtros (los ids en 0 y el modelo vacío o nulo aceptan
-- cualquiera), luego sus precios en la región (0 para todas).
CREATE PROCEDURE `ArticulosPrecio.ObtenerConsulta`(IN P_IdArticulo INT UNSIGNED, IN P_IdMarca INT UNSIGNED, IN P_IdLinea INT UNSIGNED,
    IN P_IdExtension INT UNSIGNED, IN P_Modelo VARCHAR(100), IN P_IdRegion INT UNSIGNED, IN P_CveStatus CHAR(1),
    IN P_Pagina INT UNSIGNED, IN P_Registros INT UNSIGNED)
BEGIN
    DECLARE v_desde BIGINT UNSIGNED DEFAULT (GREATEST(P_Pagina, 1) - 1) * P_Registros;
    DECLARE v_filas BIGINT UNSIGNED DEFAULT IF(P_Registros = 0, ~0, P_Registros);
    DROP TEMPORARY TABLE IF EXISTS Consulta;
    CREATE TEMPORARY TABLE Consulta AS
        SELECT * FROM VArticulos
            WHERE P_IdArticulo IN (0, Id) AND P_IdMarca IN (0, IdMarca) AND P_IdLinea IN (0, IdLinea)
                AND P_IdExtension IN (0, IdExtension) AND IFNULL(P_Modelo, '') IN ('', Modelo) AND P_CveStatus IN ('*', CveStatus)
            ORDER BY Id LIMIT v_desde, v_filas;
    SELECT * FROM Consulta ORDER BY Id;
    SELECT p.* FROM ArticulosPrecio p JOIN Consulta c ON c.Id = p.IdArticulo WHERE P_IdRegion IN (0, p.IdRegion)
        ORDER BY p.IdArticulo, p.IdPrecio;
    DROP TEMPORARY TABLE Consulta;
END//

CREATE PROCEDURE `Articulos.ObtenerPorRegion`(IN P_IdRegion INT UNSIGNED, IN P_CveStatus CHAR(1))
    SELECT * FROM VArticulos
        WHERE P_CveStatus IN ('*', CveStatus) AND Id IN (SELECT IdArticulo FROM ArticulosPrecio WHERE IdRegion = P_IdRegion)
        ORDER BY Id//

-- El artículo, sus precios en la región de la sucursal en las listas de la política, y sus descuentos.
CREATE PROCEDURE `Articulos.ObtenerConPrecios`(IN P_IdArticulo INT UNSIGNED, IN P_IdSucursal INT UNSIGNED, IN P_IdPolitica INT UNSIGNED)
BEGIN
    SELECT * FROM VArticulos WHERE Id = P_IdArticulo;
    SELECT a.* FROM ArticulosPrecio a
        JOIN Sucursales s ON s.IdRegion = a.IdRegion
        JOIN PoliticasPrecio p ON p.IdPrecio = a.IdPrecio
        WHERE a.IdArticulo = P_IdArticulo AND s.Id = P_IdSucursal AND p.IdPolitica = P_IdPolitica
        ORDER BY a.IdPrecio;
    SELECT d.* FROM Descuentos d JOIN DescuentosArticulo a ON a.IdDescuento = d.Id WHERE a.IdArticulo = P_IdArticulo ORDER BY d.Id;
END//

CREATE PROCEDURE `Articulos.ObtenerConPrecioPolitica`(IN P_IdArticulo INT UNSIGNED, IN P_IdSucursal INT UNSIGNED,
    IN P_IdPolitica INT UNSIGNED)
    CALL `Articulos.ObtenerConPrecios`(P_IdArticulo, P_IdSucursal, P_IdPolitica)//

CREATE PROCEDURE `Articulos.ObtenerPorPaquete`(IN P_IdDescuento INT UNSIGNED)
    SELECT a.* FROM VArticulos a JOIN DescuentosArticulo d ON d.IdArticulo = a.Id WHERE d.IdDescuento = P_IdDescuento ORDER BY a.Id//

CREATE PROCEDURE `ArticulosCambioPrecio.ObtenerPorId`(IN P_Id INT UNSIGNED)
    SELECT * FROM ArticulosCambioPrecio WHERE Id = P_Id//

-- P_IdRegion 0 acepta cualquiera.
CREATE PROCEDURE `ArticulosCambioPrecio.ObtenerPorArticulo`(IN P_IdArticulo INT UNSIGNED, IN P_IdRegion INT UNSIGNED,
    IN P_CveStatus CHAR(1))
    SELECT * FROM ArticulosCambioPrecio
        WHERE IdArticulo = P_IdArticulo AND P_IdRegion IN (0, IdRegion) AND CveStatus = P_CveStatus ORDER BY Fecha, Id//

-- Guarda un cambio pendiente en la lista P_IdPrecio o, sin ella, en la primera lista del tipo
-- P_CvePrecioBase; la lista ha de estar activa. Regresa el id guardado (0 si no se guardó) y
-- luego el cambio guardado.
CREATE PROCEDURE `ArticulosCambioPrecio.Guardar`(IN P_IdRegion INT UNSIGNED, IN P_IdArticulo INT UNSIGNED, IN P_IdPrecio INT UNSIGNED,
    IN P_CvePrecioBase CHAR(1), IN P_Precio DECIMAL(12,2), IN P_Fecha DATE, IN P_Usuario INT UNSIGNED)
BEGIN
    DECLARE v_id INT UNSIGNED DEFAULT 0;
    INSERT INTO ArticulosCambioPrecio (IdRegion, IdArticulo, IdPrecio, Importe, Fecha, CreadoPor)
        SELECT P_IdRegion, P_IdArticulo, Id, P_Precio, P_Fecha, P_Usuario FROM Precios
            WHERE CveStatus = 'A' AND (Id = P_IdPrecio OR P_IdPrecio IS NULL AND CveTipo = P_CvePrecioBase)
            ORDER BY Id LIMIT 1;
    IF ROW_COUNT() > 0 THEN
        SET v_id = LAST_INSERT_ID();
    END IF;
    SELECT v_id AS Id;
    SELECT * FROM ArticulosCambioPrecio WHERE Id = v_id;
END//

-- Un cambio pendiente pasa a ser el precio del artículo en su región y lista, y queda aplicado.
-- Regresa el cambio si está aplicado.
CREATE PROCEDURE `ArticulosCambioPrecio.AplicarPorId`(IN P_Id INT UNSIGNED, IN P_Usuario INT UNSIGNED)
BEGIN
    INSERT INTO ArticulosPrecio (IdRegion, IdArticulo, IdPrecio, Importe)
        SELECT IdRegion, IdArticulo, IdPrecio, Importe FROM ArticulosCambioPrecio WHERE Id = P_Id AND CveStatus = 'P'
        ON DUPLICATE KEY UPDATE Importe = VALUES(Importe);
    UPDATE ArticulosCambioPrecio SET CveStatus = 'A', AplicadoPor = P_Usuario WHERE Id = P_Id AND CveStatus = 'P';
    SELECT * FROM ArticulosCambioPrecio WHERE Id = P_Id AND CveStatus = 'A';
END//

-- Cancela un cambio pendiente por su id. Regresa el cambio si está cancelado.
CREATE PROCEDURE `ArticulosCambioPrecio.CancelarPorId`(IN P_Id INT UNSIGNED, IN P_Usuario INT UNSIGNED)
BEGIN
    UPDATE ArticulosCambioPrecio SET CveStatus = 'C', AplicadoPor = P_Usuario WHERE Id = P_Id AND CveStatus = 'P';
    SELECT * FROM ArticulosCambioPrecio WHERE Id = P_Id AND CveStatus = 'C';
END//

-- Sin costo, O_Costo regresa nulo.
CREATE PROCEDURE `ArticulosCosto.Obtener`(IN P_IdArticulo INT UNSIGNED, INOUT O_Costo DECIMAL(12,2))
    SET O_Costo = (SELECT Costo FROM ArticulosCosto WHERE IdArticulo = P_IdArticulo)//

DELIMITER ;
