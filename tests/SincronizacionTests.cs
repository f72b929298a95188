/*
 * Integration tests that run the built program as a separate process and check what it leaves
 * behind. The constructor resets both MariaDB databases from the repository's scripts before each
 * test. A test may then add rows, calls Sincronizar to write the config, run the program and read
 * back the day's log, and finally checks tables in the store database through Ejecutar. The
 * databases are shared by every test, so each test relies on the constructor's reset.
 */
using MySql.Data.MySqlClient;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace Interface_Actualiza_Datos.Tests
{
    /// <summary>
    /// Runs the built Interface_Actualiza_Datos as its users do, with a config file of the test's
    /// own, against the local MariaDB that setup-db.sh prepares; then reads the log and the rows.
    /// </summary>
    public class SincronizacionTests : IDisposable
    {
        /// <summary>
        /// Four levels up from the output folder, e.g. tests/bin/Debug/&lt;framework&gt;/, which is
        /// the folder holding src and stubs.
        /// </summary>
        static readonly string Raiz = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../.."));
        const string Tienda = "server=127.0.0.1;uid=interface;pwd=interface;database=tienda";
        const string Catalogo = "server=127.0.0.1;uid=interface;pwd=interface;database=catalogo";
        /// <summary>
        /// xUnit builds one instance per test, so each test gets its own empty working folder for
        /// the program's logs, and Dispose removes it.
        /// </summary>
        readonly string Carpeta = Directory.CreateTempSubdirectory().FullName;

        public SincronizacionTests()
        {
            // The table script goes before the seed script because the seed data fills the tables
            // that script defines.
            Ejecutar(Tienda, File.ReadAllText(Raiz + "/src/actualiza_datos.sql") + File.ReadAllText(Raiz + "/stubs/tienda.sql"));
            Ejecutar(Catalogo, File.ReadAllText(Raiz + "/stubs/SqlClient/catalogo.sql"));
        }

        public void Dispose()
        {
            Directory.Delete(Carpeta, true);
        }

        static string Ejecutar(string cadena, string sql)
        {
            using (MySqlConnection myCon = new MySqlConnection(cadena))
            {
                myCon.Open();
                using (MySqlCommand myCmd = new MySqlCommand(sql, myCon))
                {
                    // Returns the first column of the first row. A NULL, such as group_concat over
                    // no rows, comes back as DBNull, whose ToString gives "", which is what
                    // Actualizados is compared with when nothing changed.
                    return myCmd.ExecuteScalar()?.ToString();
                }
            }
        }

        /// <summary>Runs the program with App.config's values but these, and returns the day's log.</summary>
        string Sincronizar(string ambiente, string lista, string contraseniaM = "interface")
        {
            XDocument config = XDocument.Load(Raiz + "/src/App.config");
            foreach ((string clave, string valor) in new[] { ("Ambiente", ambiente), ("Lista", lista), ("ContraseniaM", contraseniaM) })
            {
                // Single throws if a key is missing or appears twice in App.config, so the test
                // fails before the program runs.
                config.Descendants("add").Single(e => (string)e.Attribute("key") == clave).SetAttributeValue("value", valor);
            }
            // .NET reads an app's settings from "<assembly>.config" next to the dll, so this file
            // replaces the built one for this run.
            config.Save(Path.Combine(AppContext.BaseDirectory, "Interface_Actualiza_Datos.dll.config"));

            ProcessStartInfo inicio = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Interface_Actualiza_Datos.dll")) { WorkingDirectory = Carpeta };
            using (Process programa = Process.Start(inicio))
            {
                programa.WaitForExit();
            }
            DateTime hoy = DateTime.Now;
            // Month and day are not zero-padded, so the third of March gives "_3_3".
            return File.ReadAllText(Path.Combine(Carpeta, "logs", "log_ActualizaDatos_" + hoy.Year + "_" + hoy.Month + "_" + hoy.Day + ".txt"));
        }

        static string EnActualizaDatos()
        {
            return Ejecutar(Tienda, "select group_concat(sku order by sku) from actualiza_datos");
        }

        static string Actualizados()
        {
            // The seed data dates every post 2020-01-01, so any other value means the program
            // changed that post.
            return Ejecutar(Tienda, "select group_concat(ID order by ID) from wp_posts where post_modified <> '2020-01-01'");
        }

        [Fact]
        public void Muestra_actualiza_cada_producto_con_su_fila()
        {
            Sincronizar("0", "");

            Assert.Equal("LIB001,LIB002,LIB003", EnActualizaDatos());
            Assert.Equal("250.5000 250.5000", Ejecutar(Tienda, "select concat(min_price, ' ', max_price) from wp_wc_product_meta_lookup where product_id = 101"));
            Assert.Equal("250.5000,250.5000,12.0000,10.0000,10.3400,20.0000,630,novela,Ediciones Norte",
                Ejecutar(Tienda, "select group_concat(meta_value order by meta_id) from wp_postmeta where post_id = 101"));
            // The three posts below 104 are expected to get 630, 540 and 675 pages.
            Assert.Equal("630,540,675", Ejecutar(Tienda, "select group_concat(meta_value order by post_id) from wp_postmeta where meta_key = 'paginas' and post_id < 104"));
            Assert.Equal("3", Ejecutar(Tienda, "select count(*) from wp_posts p join wp_wc_product_meta_lookup l on l.product_id = p.ID " +
                "join actualiza_datos a on a.sku = l.sku where p.post_modified = date(a.ultimocambiof) and p.post_modified_gmt = p.post_modified"));
            // Post 104 is expected to keep its 2020 date, a zero price and nine zero meta values.
            Assert.Equal("2020-01-01 00:00:00 0.0000 0,0,0,0,0,0,0,0,0", Ejecutar(Tienda, "select concat(p.post_modified, ' ', l.min_price, ' ', " +
                "(select group_concat(meta_value) from wp_postmeta where post_id = 104)) from wp_posts p join wp_wc_product_meta_lookup l on l.product_id = p.ID where p.ID = 104"));
        }

        [Fact]
        public void Lista_limita_la_sincronizacion_a_sus_sku()
        {
            // Lista holds quoted, comma-separated SKUs.
            Sincronizar("0", "'LIB001','LIB003'");

            Assert.Equal("LIB001,LIB003", EnActualizaDatos());
            Assert.Equal("101,103", Actualizados());
        }

        [Fact]
        public void Produccion_toma_los_articulos_visibles_con_precio()
        {
            Sincronizar("1", "");

            Assert.Equal("ART100,ART200,ART500", EnActualizaDatos());
            // concat_ws drops NULLs, so the trailing space means ART500's last value is an empty
            // string, not NULL.
            Assert.Equal("30.0000 21.0000 2.5000 96 | 23.0000 15.0000 1.8000 212 | 19.0000 13.0000 1.0000 ",
                Ejecutar(Tienda, "select group_concat(concat_ws(' ', largo, alto, ancho, paginas) order by sku separator ' | ') from actualiza_datos"));
            Assert.Equal("201,202,205", Actualizados());
        }

        [Fact]
        public void Produccion_con_mas_de_2000_articulos_actualiza_la_tienda()
        {
            // The seq_1_to_1998 table gives 1998 new articles, ART00001 to ART01998, with valid
            // dimensions. With the three existing articles the count is 2001, but none of the new
            // ones has a post, so the updated IDs stay 201, 202 and 205.
            Ejecutar(Catalogo, "insert into Art select concat('ART', lpad(seq, 5, '0')), 'Serie', NULL, 'Rustica', now(), now(), 'Editorial Sur', NULL, '1x1x1', 1, 10, 1 from seq_1_to_1998");

            string log = Sincronizar("1", "");

            Assert.Contains(" - 2001 registo(s) actualizados", log);
            Assert.Equal("201,202,205", Actualizados());
        }

        [Fact]
        public void El_log_del_dia_recoge_el_proceso_entero()
        {
            string log = Sincronizar("0", "");

            // Each log line ends with "\n", and [\s\S]* lets other lines come between the steps.
            Assert.Matches(@"^.* - \*{11}\n.* - Inicio de Proceso Interface_Actualiza_Datos\n[\s\S]* - Truncado de tabla\n[\s\S]* - 3 registo\(s\) insertados\n" +
                @"[\s\S]* - 3 registo\(s\) actualizados\n.* - Fin de Proceso\n$", log);
        }

        [Fact]
        public void Sin_MySql_se_registra_el_error_y_nada_se_trunca()
        {
            // A marker row that would disappear if the table were truncated.
            Ejecutar(Tienda, "insert into actualiza_datos values ('MARCA', 'a', 'f', now(), now(), 'e', 'l', '1', 1, 1, 1, 1, 1, 'd')");

            // A wrong MySQL password makes the connection fail.
            string log = Sincronizar("0", "", "otra");

            Assert.Contains("Error MySql.Data, Descripción Authentication to host", log);
            Assert.DoesNotContain("Truncado de tabla", log);
            Assert.Equal("MARCA", EnActualizaDatos());
        }

        [Fact]
        public void Una_dimension_mala_termina_antes_de_actualizar_la_tienda()
        {
            // '30x21' has two parts where the other rows have three.
            Ejecutar(Catalogo, "insert into Art values ('ART999', 'Sin medidas', NULL, 'Rustica', now(), now(), 'Editorial Sur', NULL, '30x21', 1, 10, 1)");

            string log = Sincronizar("1", "");

            Assert.Contains("Error System.Private.CoreLib, Descripción Index was outside the bounds of the array.", log);
            Assert.DoesNotContain("Fin de Proceso", log);
            Assert.Equal("ART100,ART200,ART500", EnActualizaDatos());
            Assert.Equal("", Actualizados());
        }
    }
}
