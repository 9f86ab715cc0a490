-- Vistas; se cargan después de las tablas que juntan.

-- La línea y el tipo del artículo son los de su extensión.
CREATE VIEW VArticulos AS
    SELECT a.*, e.IdLinea, l.CveTipo FROM Articulos a
        JOIN Extensiones e ON e.Id = a.IdExtension
        JOIN Lineas l ON l.Id = e.IdLinea;
