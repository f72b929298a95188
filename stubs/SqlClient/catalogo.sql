-- Stand-in for SQL Server: the catalogue's tables, in the MariaDB database that CatalogoS names,
-- with only the columns that the program's queries read. Ambiente 0 reads titles, titleauthor,
-- authors and publishers; any other Ambiente reads Art and artinfoadicional. Rows written for
-- this project; their SKUs match the store stand-in (stubs/tienda.sql).
DROP TABLE IF EXISTS titles, titleauthor, authors, publishers, Art, artinfoadicional;

CREATE TABLE publishers (pub_id CHAR(4) PRIMARY KEY, pub_name VARCHAR(40));
CREATE TABLE authors (au_id VARCHAR(11) PRIMARY KEY, au_fname VARCHAR(20) NOT NULL);
CREATE TABLE titles
(
    title_id VARCHAR(6) PRIMARY KEY,
    title    VARCHAR(80) NOT NULL,
    type     CHAR(12) NOT NULL,
    pub_id   CHAR(4),
    price    DECIMAL(19,4),
    advance  DECIMAL(19,4),
    pubdate  DATETIME NOT NULL
);
CREATE TABLE titleauthor (au_id VARCHAR(11), title_id VARCHAR(6), au_ord TINYINT);

INSERT INTO publishers VALUES ('9901', 'Ediciones Norte'), ('9902', 'Editorial Sur');
INSERT INTO authors VALUES ('A01', 'Lucia'), ('A02', 'Mateo'), ('A03', 'Irene');
INSERT INTO titles VALUES
    ('LIB001', 'Rios del invierno', 'novela', '9901', 250.5000, 1200.0000, '2025-03-10 09:30:00'),
    ('LIB002', 'L''ultimo faro', 'poesia', '9902', 99.9000, NULL, '2024-11-02 00:00:00'),
    ('LIB003', 'Cocina de temporada', 'cocina', '9901', 315.0000, 800.0000, '2023-07-21 17:05:00'),
    ('LIB004', 'Notas al margen', 'ensayo', '9902', 120.0000, 500.0000, '2022-01-15 08:00:00');
INSERT INTO titleauthor VALUES ('A01', 'LIB001', 1), ('A02', 'LIB002', 1), ('A03', 'LIB003', 1),
    ('A01', 'LIB003', 2), ('A02', 'LIB004', 2);

CREATE TABLE Art
(
    Articulo        VARCHAR(20) PRIMARY KEY,
    Descripcion1    VARCHAR(100),
    Descripcion2    VARCHAR(100),
    Presentacion    VARCHAR(50),
    Alta            DATETIME,
    UltimoCambio    DATETIME,
    Fabricante      VARCHAR(50),
    Linea           VARCHAR(50),
    ClaveFabricante VARCHAR(50),
    Peso            DECIMAL(18,4),
    PrecioLista     DECIMAL(19,4),
    wMostrar        BIT
);
CREATE TABLE artinfoadicional (articulo VARCHAR(20), datos VARCHAR(100));

INSERT INTO Art VALUES
    ('ART100', 'Atlas de los mares', NULL, 'Tapa dura', '2024-06-01 10:00:00', '2026-11-20 15:45:00', 'Ediciones Norte', 'Infantil', '30x21x2.5', 0.8500, 420.0000, 1),
    ('ART200', 'Cuentos del puerto', 'Ana Torres', 'Rustica', '2023-02-14 12:00:00', '2026-10-05 08:10:00', 'Editorial Sur', NULL, '23X15X1.8', 0.4000, 189.5000, 1),
    ('ART300', 'Agenda escolar', 'Varios autores', 'Espiral', '2022-08-01 09:00:00', '2026-09-01 09:00:00', 'Editorial Sur', 'Papeleria', '21x15x1', 0.3000, 75.0000, 0),
    ('ART400', 'Mapa mural', 'Varios autores', 'Pliego', '2021-05-05 09:00:00', '2026-09-02 09:00:00', 'Ediciones Norte', 'Mapas', '90x60x0.1', 0.2000, NULL, 1),
    ('ART500', 'Poemas breves', 'Luis Vega', 'Bolsillo', '2025-01-10 11:20:00', '2026-12-01 18:30:00', 'Ediciones Norte', 'Poesia', '19x13x1', 0.1500, 99.0000, 1);
INSERT INTO artinfoadicional VALUES ('ART100', '96'), ('ART200', '212'), ('ART300', '120'), ('ART400', '1');
