-- Stand-in for the store's database (the store program itself is not rebuilt): the three tables
-- that Interface_Actualiza_Datos reads and writes, with only the columns it uses, and a few
-- products. Their SKUs match the catalogue stand-in (stubs/SqlClient/catalogo.sql) in both
-- environments; SINCAT01 matches no catalogue row.
DROP TABLE IF EXISTS wp_posts, wp_wc_product_meta_lookup, wp_postmeta;

CREATE TABLE wp_posts
(
    ID                BIGINT UNSIGNED PRIMARY KEY,
    post_modified     DATETIME NOT NULL,
    post_modified_gmt DATETIME NOT NULL
);
CREATE TABLE wp_wc_product_meta_lookup
(
    product_id BIGINT PRIMARY KEY,
    sku        VARCHAR(100),
    min_price  DECIMAL(19,4),
    max_price  DECIMAL(19,4)
);
CREATE TABLE wp_postmeta
(
    meta_id    BIGINT UNSIGNED AUTO_INCREMENT PRIMARY KEY,
    post_id    BIGINT UNSIGNED NOT NULL,
    meta_key   VARCHAR(255),
    meta_value LONGTEXT
);

INSERT INTO wp_wc_product_meta_lookup VALUES (101, 'LIB001', 0, 0), (102, 'LIB002', 0, 0), (103, 'LIB003', 0, 0),
    (104, 'SINCAT01', 0, 0), (201, 'ART100', 0, 0), (202, 'ART200', 0, 0), (205, 'ART500', 0, 0);
INSERT INTO wp_posts SELECT product_id, '2020-01-01 00:00:00', '2020-01-01 00:00:00' FROM wp_wc_product_meta_lookup;
INSERT INTO wp_postmeta (post_id, meta_key, meta_value)
    SELECT p.ID, k.clave, '0' FROM wp_posts p CROSS JOIN
    (SELECT '_regular_price' AS clave UNION ALL SELECT '_price' UNION ALL SELECT '_weight' UNION ALL SELECT '_length'
     UNION ALL SELECT '_width' UNION ALL SELECT '_height' UNION ALL SELECT 'paginas' UNION ALL SELECT 'formato'
     UNION ALL SELECT 'editorial') k;
