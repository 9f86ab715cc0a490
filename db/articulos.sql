-- Artículos, su proveedor, sus sucursales y su texto para la web: tablas y procedimientos.
CREATE TABLE Articulos (
    Id INT UNSIGNED NOT NULL AUTO_INCREMENT PRIMARY KEY,
    IdMarca INT UNSIGNED NOT NULL,
    IdExtension INT UNSIGNED NOT NULL,
    IdCaracteristica INT UNSIGNED NOT NULL,
    Modelo VARCHAR(100) NOT NULL,
    ModeloProveedor VARCHAR(100) NOT NULL,
    ClaveGenesys VARCHAR(50) NULL,
    Caracteristica VARCHAR(100) NOT NULL,
    CveDescontinuado CHAR(1) NOT NULL DEFAULT 'N',
    CveLiquidacion CHAR(1) NOT NULL DEFAULT 'N',
    CveStatus CHAR(1) NOT NULL DEFAULT 'A',
    ModificadoPor INT UNSIGNED NOT NULL DEFAULT 0
);

-- Datos: ninguna llamada de la biblioteca los escribe.
CREATE TABLE ArticulosProveedor (
    IdArticulo INT UNSIGNED NOT NULL,
    IdProveedor INT UNSIGNED NOT NULL,
    PRIMARY KEY (IdArticulo, IdProveedor)
);

CREATE TABLE Sucursales (
    Id INT UNSIGNED NOT NULL AUTO_INCREMENT PRIMARY KEY,
    Nombre VARCHAR(100) NOT NULL,
    IdRegion INT UNSIGNED NOT NULL
);

CREATE TABLE ArticulosSucursales (
    IdArticulo INT UNSIGNED NOT NULL,
    IdSucursal INT UNSIGNED NOT NULL,
    PRIMARY KEY (IdArticulo, IdSucursal)
);

CREATE TABLE ArticulosWeb (
    IdArticulo INT UNSIGNED NOT NULL PRIMARY KEY,
    Descripcion TEXT NOT NULL,
    Resumen VARCHAR(500) NOT NULL,
    ModificadoPor INT UNSIGNED NOT NULL DEFAULT 0
);

DELIMITER //

CREATE PROCEDURE `Articulos.ObtenerPorId`(IN P_Id INT UNSIGNED)
    SELECT * FROM VArticulos WHERE Id = P_Id//

-- Los ids en 0, los textos vacíos o nulos y '*' en una clave aceptan cualquiera; P_Pagina cuenta
-- desde 1 y P_Registros 0 da todos.
CREATE PROCEDURE `Articulos.Obtener`(IN P_IdMarca INT UNSIGNED, IN P_IdLinea INT UNSIGNED, IN P_IdExtension INT UNSIGNED,
    IN P_Modelo VARCHAR(100), IN P_ModeloProveedor VARCHAR(100), IN P_ClaveGenesys VARCHAR(50), IN P_IdCaracteristica INT UNSIGNED,
    IN P_Caracteristica VARCHAR(100), IN P_CveDescontinuado CHAR(1), IN P_CveLiquidacion CHAR(1), IN P_CveTipo CHAR(1),
    IN P_CveStatus CHAR(1), IN P_Pagina INT UNSIGNED, IN P_Registros INT UNSIGNED)
BEGIN
    DECLARE v_desde BIGINT UNSIGNED DEFAULT (GREATEST(P_Pagina, 1) - 1) * P_Registros;
    DECLARE v_filas BIGINT UNSIGNED DEFAULT IF(P_Registros = 0, ~0, P_Registros);
    SELECT * FROM VArticulos
        WHERE P_IdMarca IN (0, IdMarca) AND P_IdLinea IN (0, IdLinea) AND P_IdExtension IN (0, IdExtension)
            AND IFNULL(P_Modelo, '') IN ('', Modelo) AND IFNULL(P_ModeloProveedor, '') IN ('', ModeloProveedor)
            AND IFNULL(P_ClaveGenesys, '') IN ('', ClaveGenesys) AND P_IdCaracteristica IN (0, IdCaracteristica)
            AND IFNULL(P_Caracteristica, '') IN ('', Caracteristica) AND CveDescontinuado = P_CveDescontinuado
            AND CveLiquidacion = P_CveLiquidacion AND P_CveTipo IN ('*', CveTipo) AND P_CveStatus IN ('*', CveStatus)
        ORDER BY Id LIMIT v_desde, v_filas;
END//

-- El artículo con que se cobra el flete es el activo de modelo FLETE.
CREATE PROCEDURE `Articulos.ObtenerFlete`()
    SELECT * FROM VArticulos WHERE Modelo = 'FLETE' AND CveStatus = 'A' ORDER BY Id LIMIT 1//

-- Busca el texto en el modelo, el modelo del proveedor y la clave Genesys.
CREATE PROCEDURE `Articulos.Buscar`(IN P_Busqueda VARCHAR(100), IN P_CveStatus CHAR(1), IN P_Pagina INT UNSIGNED,
    IN P_Registros INT UNSIGNED)
BEGIN
    DECLARE v_desde BIGINT UNSIGNED DEFAULT (GREATEST(P_Pagina, 1) - 1) * P_Registros;
    DECLARE v_filas BIGINT UNSIGNED DEFAULT IF(P_Registros = 0, ~0, P_Registros);
    SELECT * FROM VArticulos
        WHERE CONCAT_WS(' ', Modelo, ModeloProveedor, ClaveGenesys) LIKE CONCAT('%', P_Busqueda, '%')
            AND P_CveStatus IN ('*', CveStatus)
        ORDER BY Id LIMIT v_desde, v_filas;
END//

CREATE PROCEDURE `Articulos.BuscarPorProveedor`(IN P_IdProveedor INT UNSIGNED, IN P_Busqueda VARCHAR(100),
    IN P_CveStatus CHAR(1), IN P_Pagina INT UNSIGNED, IN P_Registros INT UNSIGNED)
BEGIN
    DECLARE v_desde BIGINT UNSIGNED DEFAULT (GREATEST(P_Pagina, 1) - 1) * P_Registros;
    DECLARE v_filas BIGINT UNSIGNED DEFAULT IF(P_Registros = 0, ~0, P_Registros);
    SELECT a.* FROM VArticulos a JOIN ArticulosProveedor p ON p.IdArticulo = a.Id
        WHERE p.IdProveedor = P_IdProveedor
            AND CONCAT_WS(' ', a.Modelo, a.ModeloProveedor, a.ClaveGenesys) LIKE CONCAT('%', P_Busqueda, '%')
            AND P_CveStatus IN ('*', a.CveStatus)
        ORDER BY a.Id LIMIT v_desde, v_filas;
END//

-- Los disponibles en una sucursal son los artículos ligados a ella.
CREATE PROCEDURE `Articulos.BuscarDisponibles`(IN P_Busqueda VARCHAR(100), IN P_IdSucursal INT UNSIGNED,
    IN P_CveStatus CHAR(1), IN P_Pagina INT UNSIGNED, IN P_Registros INT UNSIGNED)
BEGIN
    DECLARE v_desde BIGINT UNSIGNED DEFAULT (GREATEST(P_Pagina, 1) - 1) * P_Registros;
    DECLARE v_filas BIGINT UNSIGNED DEFAULT IF(P_Registros = 0, ~0, P_Registros);
    SELECT a.* FROM VArticulos a JOIN ArticulosSucursales s ON s.IdArticulo = a.Id
        WHERE s.IdSucursal = P_IdSucursal
            AND CONCAT_WS(' ', a.Modelo, a.ModeloProveedor, a.ClaveGenesys) LIKE CONCAT('%', P_Busqueda, '%')
            AND P_CveStatus IN ('*', a.CveStatus)
        ORDER BY a.Id LIMIT v_desde, v_filas;
END//

-- P_Id 0 inserta; otro actualiza. Regresa el registro guardado.
CREATE PROCEDURE `Articulos.Guardar`(IN P_Id INT UNSIGNED, IN P_IdMarca INT UNSIGNED, IN P_IdExtension INT UNSIGNED,
    IN P_Modelo VARCHAR(100), IN P_ModeloProveedor VARCHAR(100), IN P_ClaveGenesys VARCHAR(50), IN P_IdCaracteristica INT UNSIGNED,
    IN P_Caracteristica VARCHAR(100), IN P_CveDescontinuado CHAR(1), IN P_CveLiquidacion CHAR(1), IN P_CveStatus CHAR(1),
    IN P_Usuario INT UNSIGNED)
BEGIN
    IF P_Id = 0 THEN
        INSERT INTO Articulos (IdMarca, IdExtension, IdCaracteristica, Modelo, ModeloProveedor, ClaveGenesys, Caracteristica,
                CveDescontinuado, CveLiquidacion, CveStatus, ModificadoPor)
            VALUES (P_IdMarca, P_IdExtension, P_IdCaracteristica, P_Modelo, P_ModeloProveedor, P_ClaveGenesys, P_Caracteristica,
                P_CveDescontinuado, P_CveLiquidacion, P_CveStatus, P_Usuario);
        SET P_Id = LAST_INSERT_ID();
    ELSE
        UPDATE Articulos SET IdMarca = P_IdMarca, IdExtension = P_IdExtension, IdCaracteristica = P_IdCaracteristica,
            Modelo = P_Modelo, ModeloProveedor = P_ModeloProveedor, ClaveGenesys = P_ClaveGenesys,
            Caracteristica = P_Caracteristica, CveDescontinuado = P_CveDescontinuado, CveLiquidacion = P_CveLiquidacion,
            CveStatus = P_CveStatus, ModificadoPor = P_Usuario
            WHERE Id = P_Id;
    END IF;
    SELECT * FROM VArticulos WHERE Id = P_Id;
END//

CREATE PROCEDURE `Articulos.Cancelar`(IN P_Id INT UNSIGNED, IN P_Usuario INT UNSIGNED)
BEGIN
    UPDATE Articulos SET CveStatus = 'C', ModificadoPor = P_Usuario WHERE Id = P_Id;
    SELECT * FROM VArticulos WHERE Id = P_Id;
END//

-- Cada combinación de marca, línea y extensión de los artículos activos.
CREATE PROCEDURE `Articulos.ObtenerMarcaLineaExtension`()
    SELECT DISTINCT a.IdMarca, m.Nombre AS Marca, a.IdLinea, l.Nombre AS Linea, a.IdExtension, e.Nombre AS Extension
        FROM VArticulos a
        JOIN Marcas m ON m.Id = a.IdMarca
        JOIN Lineas l ON l.Id = a.IdLinea
        JOIN Extensiones e ON e.Id = a.IdExtension
        WHERE a.CveStatus = 'A'
        ORDER BY m.Nombre, l.Nombre, e.Nombre//

CREATE PROCEDURE `ArticulosSucursales.ObtenerPorArticulo`(IN P_IdArticulo INT UNSIGNED)
    SELECT s.* FROM Sucursales s JOIN ArticulosSucursales a ON a.IdSucursal = s.Id WHERE a.IdArticulo = P_IdArticulo
        ORDER BY s.Id//

CREATE PROCEDURE `ArticulosSucursales.ObtenerPorSucursal`(IN P_IdSucursal INT UNSIGNED)
    SELECT a.* FROM VArticulos a JOIN ArticulosSucursales s ON s.IdArticulo = a.Id WHERE s.IdSucursal = P_IdSucursal
        ORDER BY a.Id//

-- Ligar dos veces la misma pareja lo rechaza la llave primaria.
CREATE PROCEDURE `ArticulosSucursales.Guardar`(IN P_IdArticulo INT UNSIGNED, IN P_IdSucursal INT UNSIGNED)
    INSERT INTO ArticulosSucursales (IdArticulo, IdSucursal) VALUES (P_IdArticulo, P_IdSucursal)//

CREATE PROCEDURE `ArticulosSucursales.Borrar`(IN P_IdArticulo INT UNSIGNED, IN P_IdSucursal INT UNSIGNED)
    DELETE FROM ArticulosSucursales WHERE IdArticulo = P_IdArticulo AND IdSucursal = P_IdSucursal//

CREATE PROCEDURE `ArticulosSucursales.BorrarPorArticulo`(IN P_IdArticulo INT UNSIGNED)
    DELETE FROM ArticulosSucursales WHERE IdArticulo = P_IdArticulo//

CREATE PROCEDURE `ArticulosWeb.ObtenerPorId`(IN P_IdArticulo INT UNSIGNED)
    SELECT * FROM ArticulosWeb WHERE IdArticulo = P_IdArticulo//

-- Inserta o actualiza el texto del artículo.
CREATE PROCEDURE `ArticulosWeb.Guardar`(IN P_IdArticulo INT UNSIGNED, IN P_Descripcion TEXT, IN P_Resumen VARCHAR(500),
    IN P_Usuario INT UNSIGNED)
    INSERT INTO ArticulosWeb (IdArticulo, Descripcion, Resumen, ModificadoPor) VALUES (P_IdArticulo, P_Descripcion, P_Resumen, P_Usuario)
        ON DUPLICATE KEY UPDATE Descripcion = P_Descripcion, Resumen = P_Resumen, ModificadoPor = P_Usuario//

DELIMITER ;
