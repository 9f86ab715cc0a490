-- Vistas; se cargan después de las tablas que juntan.

-- La línea y el tipo del artículo son los de su extensión.
CREATE VIEW VArticulos AS
    SELECT a.*, e.IdLinea, l.CveTipo FROM Articulos a
        JOIN Extensiones e ON e.Id = a.IdExtension
        JOIN Lineas l ON l.Id = e.IdLinea;

-- Cada flete con el estado y el país de su origen y de su destino.
CREATE VIEW VFletes AS
    SELECT f.*, o.IdEstado AS IdEstadoOrigen, o.IdPais AS IdPaisOrigen, d.IdEstado AS IdEstadoDestino, d.IdPais AS IdPaisDestino
        FROM Fletes f
        JOIN Ciudades o ON o.Id = f.IdOrigen
        JOIN Ciudades d ON d.Id = f.IdDestino;
