-- Staging table of Interface_Actualiza_Datos, in the MySQL database that CatalogoM names.
DROP TABLE IF EXISTS actualiza_datos;
CREATE TABLE actualiza_datos
(
    sku           VARCHAR(50)    NOT NULL,
    autor         VARCHAR(255)   NOT NULL,
    formato       VARCHAR(100)   NOT NULL,
    altaf         DATETIME       NOT NULL,
    ultimocambiof DATETIME       NOT NULL,
    editorial     VARCHAR(255)   NOT NULL,
    licencias     VARCHAR(100)   NOT NULL,
    paginas       VARCHAR(100)   NOT NULL,
    largo         DECIMAL(18,4)  NOT NULL,
    alto          DECIMAL(18,4)  NOT NULL,
    ancho         DECIMAL(18,4)  NOT NULL,
    peso          DECIMAL(18,4)  NOT NULL,
    preciolista   DECIMAL(18,4)  NOT NULL,
    descripcion   VARCHAR(500)   NOT NULL
);
