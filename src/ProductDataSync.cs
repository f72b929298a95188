/*
 * Copies product data from SQL Server into a MySQL staging table, then pushes it into wp_ product
 * tables in the same MySQL database. Main reads its settings, checks both servers once, truncates
 * actualiza_datos, streams the source query and inserts each row over its own connection. It then
 * reads the staged rows back into parallel arrays, looks up each SKU's post id and day difference,
 * and calls the three Actualiza_ methods for every row. Each of those methods opens its own
 * connection and runs one UPDATE. It logs errors and the query text to the shared Log and returns
 * 1 or 0 instead of throwing.
 */
using MySql.Data.MySqlClient;
using System;
using System.Configuration;
using System.Data.SqlClient;

namespace Interface_Actualiza_Datos
{
    class ProductDataSync
    {
        [STAThread]
        static void Main()
        {

            //Lectura del Archivo de Configuracion            
            string ServidorS = ConfigurationManager.AppSettings["ServidorS"].ToString();
            // Every key must be present, because AppSettings returns null for a missing key and
            // the ToString call then throws. That happens before the Log exists, so nothing
            // reaches the log file.
            string CatalogoS = ConfigurationManager.AppSettings["CatalogoS"].ToString();
            string UsuarioS = ConfigurationManager.AppSettings["UsuarioS"].ToString();
            string ContraseniaS = ConfigurationManager.AppSettings["ContraseniaS"].ToString();

            string ServidorM = ConfigurationManager.AppSettings["ServidorM"].ToString();
            string CatalogoM = ConfigurationManager.AppSettings["CatalogoM"].ToString();
            string UsuarioM = ConfigurationManager.AppSettings["UsuarioM"].ToString();
            string ContraseniaM = ConfigurationManager.AppSettings["ContraseniaM"].ToString();
            // PuertoM and Ambiente must hold integer text, since int.Parse throws otherwise.
            int    PuertoM      = int.Parse(ConfigurationManager.AppSettings["PuertoM"].ToString());

            // Ambiente 0 selects the titles/authors/publishers queries below, and any other value
            // selects the Art queries.
            int Ambiente = int.Parse(ConfigurationManager.AppSettings["Ambiente"].ToString());

            //Path donde se guardan los logs
            Log log = new Log(ConfigurationManager.AppSettings["logPath"].ToString());

            // When Lista is not blank, it is pasted verbatim inside an IN (...) list. It must
            // therefore already be SQL list syntax, for example 'A1','B2'.
            string sLista = ConfigurationManager.AppSettings["Lista"].ToString();

            //Objeto de conexion MySql
            MySqlConnection myCon;
            //Objeto de conexion SQL
            SqlConnection conection;
            //Ejecucion de Queries
            MySqlDataReader downloadData;

            // The dimension variables are reassigned from each source row before that row's insert
            // uses them.
            decimal Largo;
            decimal Ancho;
            decimal Alto;
            string MyConsulta;
            string SQLConsulta;
            // These strings are used to build a fresh connection for every operation below, rather
            // than one shared connection.
            string MyConexion= "server=" + ServidorM + "; uid=" + UsuarioM + ";pwd=" + ContraseniaM + ";database=" + CatalogoM + "; port=" + PuertoM;
            string SQLConexion = "Data Source="+ServidorS+"; Initial Catalog="+CatalogoS+"; User Id="+UsuarioS+"; Password="+ContraseniaS;

            #region Conexiones y Consultas
            // The star line marks where one run begins within the day's log file.
            log.Add("***********");
            log.Add("Inicio de Proceso Interface_Actualiza_Datos");

            // Each connection is opened and closed at once, purely as a reachability check. A
            // MySqlException is logged and ends the run before anything is truncated.
            try
            {
                using (myCon = new MySqlConnection(MyConexion))
                {
                    myCon.Open();
                    log.Add("Conexión a MySql");
                }
                using (conection = new SqlConnection(SQLConexion))
                {
                    conection.Open();
                    log.Add("Conexión a Sql Server");
                }

            }
            catch (MySqlException Ex)
            {
                log.Add("Error " + Ex.Source + ", Descripción " + Ex.Message);
                return;
            }
            
            /// Se inserta en tabla actualiza_datos los registros para luego consultar

            int cont = 0;

            //1. Truncar tabla actualiza_datos
            using (myCon = new MySqlConnection(MyConexion))
            {
                // Emptying the staging table first means the later read-back sees the rows
                // inserted in this run.
                myCon.Open();
                using (MySqlCommand myCmd = new MySqlCommand("truncate table actualiza_datos", myCon))
                {
                    myCmd.CommandType = System.Data.CommandType.Text;
                    myCmd.ExecuteNonQuery();
                    log.Add("Truncado de tabla");
                }
            }

            //2. Query para existencias
            log.Add("Consulta de existencias");

            // All four queries return the same twelve columns in the same order, because the
            // reader loop reads them by position. The order is sku, autor, formato, altaf,
            // ultimocambiof, editorial, licencias, paginas, LxAxA, peso, preciolista and
            // descripcion.
            if (Ambiente == 0)
            {
                if (sLista.Trim() == "")
                {
                    // In this query paginas is an integer: title, name and type lengths of 20, 5
                    // and 8 give 33*225*10/100 = 742. LxAxA is the fixed text '10x20x10.34', and
                    // peso is advance/100 or 0. Style 120 formats dates as yyyy-mm-dd hh:mi:ss,
                    // and ultimocambiof is five days after now.
                    SQLConsulta = "  Select distinct t.title_id as sku, a.au_fname as autor, " +
                        " t.type as formato, convert(varchar(19), t.pubdate, 120) as altaf, " +
                        " convert(varchar(19), " +
                        " dateadd(day, +5,current_timestamp), 120) as ultimocambiof, " +
                        " p.pub_name as editorial, p.pub_id as licencias, " +
                        " round((len(t.title) + len(a.au_fname) + Len(t.type)) * 225 * 10 / 100, 0) as paginas, " +
                        " '10x20x10.34' as LxAxA, isnull((t.advance / 100), 0) as peso, isnull(t.price, 0) as preciolista, " +
                        " replace(t.title, '''', '') as descripcion " +
                        " from [dbo].[titles] t " +
                        " inner join[dbo].[titleauthor] ta on t.title_id = ta.title_id " +
                        " inner join[dbo].[authors] a on ta.au_id = a.au_id " +
                        " inner join[dbo].[publishers] p on t.pub_id = p.pub_id " +
                        " where ta.au_ord = 1 " +
                        " order by 1 asc; ";
                }
                else
                {
                    // This is the same query with an extra filter on title_id using the Lista
                    // text.
                    SQLConsulta = "  Select distinct t.title_id as sku, a.au_fname as autor, " +
                        " t.type as formato, convert(varchar(19), t.pubdate, 120) as altaf, " +
                        " convert(varchar(19), " +
                        " dateadd(day, +5,current_timestamp), 120) as ultimocambiof, " +
                        " p.pub_name as editorial, p.pub_id as licencias, " +
                        " round((len(t.title) + len(a.au_fname) + Len(t.type)) * 225 * 10 / 100, 0) as paginas, " +
                        " '10x20x10.34' as LxAxA, isnull((t.advance / 100), 0) as peso, isnull(t.price, 0) as preciolista, " +
                        " replace(t.title, '''', '') as descripcion " +
                        " from [dbo].[titles] t " +
                        " inner join[dbo].[titleauthor] ta on t.title_id = ta.title_id " +
                        " inner join[dbo].[authors] a on ta.au_id = a.au_id " +
                        " inner join[dbo].[publishers] p on t.pub_id = p.pub_id " +
                        " where ta.au_ord = 1 " +
                        " and t.title_id in ("+sLista+") order by 1 asc; ";
                }


            }
            else
            {

                /// Prod
                if (sLista.Trim() == "")
                {
                    // Here paginas is text from artinfoadicional.datos, or '' when no row joins.
                    // LxAxA comes from ClaveFabricante, which must hold three numbers separated by
                    // X or x for the split below to work. Rows whose PrecioLista is null are
                    // excluded.
                    SQLConsulta = "SELECT a.Articulo sku, ISNULL(a.Descripcion2,'Varios') as autor, " +
                        "\ta.Presentacion as formato,CONVERT(varchar(19),Alta,120) as altaf,convert(varchar(19)," +
                        "\tUltimoCambio,120) as ultimocambiof,a.Fabricante as editorial, isnull(a.Linea,'') as licencias, " +
                        "\tisnull(c.datos,'') as paginas, a.ClaveFabricante as LxAxA,a.Peso as peso, a.PrecioLista as preciolista,   " +
                        "a.Descripcion1 as descripcion" +
                        "\tFROM Art a LEFT JOIN dbo.artinfoadicional c ON a.articulo=c.articulo " +
                        "\tWHERE a.wMostrar = 1 and not a.PrecioLista  is null;";
                } else
                {
                    // This is the same query with an extra filter on Articulo using the Lista
                    // text.
                    SQLConsulta = "SELECT a.Articulo sku, ISNULL(a.Descripcion2,'Varios') as autor, " +
                        "\ta.Presentacion as formato,CONVERT(varchar(19),Alta,120) as altaf,convert(varchar(19)," +
                        "\tUltimoCambio,120) as ultimocambiof,a.Fabricante as editorial, isnull(a.Linea,'') as licencias, " +
                        "\tisnull(c.datos, '') as paginas, a.ClaveFabricante as LxAxA,a.Peso as peso, a.PrecioLista as preciolista,   " +
                        "a.Descripcion1 as descripcion" +
                        "\tFROM Art a LEFT JOIN dbo.artinfoadicional c ON a.articulo=c.articulo " +
                        "\tWHERE a.wMostrar = 1 \tand a.Articulo in ("+sLista+")  and not a.PrecioLista  is null";
                }
            }
            // The complete query text is logged before it runs, including any pasted Lista.
            log.Add(SQLConsulta);

            /// Se insertan los resgitros en MySql
            log.Add("Inserción en tabla actualiza_datos");
            // The SQL Server reader stays open for the whole loop, while each row opens and closes
            // a separate MySQL connection for its insert.
            using (conection = new SqlConnection(SQLConexion))
            {
                conection.Open();
                using (SqlCommand myCommand = new SqlCommand(SQLConsulta, conection))
                using (SqlDataReader reader = myCommand.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Any exception in a row ends Main: a NULL text column, a parse failure,
                        // fewer than three size parts or a failed insert. The rest of the rows and
                        // all web updates are then skipped, and rows already inserted stay staged.
                        try
                        {
                            log.Add("-----");
                            // GetString throws on a NULL or a non-string column. Columns 0 to 6,
                            // 8 and 11 must come back as non-null text.
                            string sSKU = reader.GetString(0);
                            log.Add(sSKU);
                            string sAutor = reader.GetString(1);
                            log.Add(sAutor);
                            string sFormato = reader.GetString(2);
                            log.Add(sFormato);
                            string sAltaf = reader.GetString(3);
                            log.Add(sAltaf);
                            string sultimocambiof = reader.GetString(4);
                            log.Add(sultimocambiof);
                            string sEditorial = reader.GetString(5);
                            log.Add(sEditorial);
                            string sLicencia = reader.GetString(6);
                            log.Add(sLicencia);
                            // Column 7 is read through GetValue().ToString() because it is an
                            // integer in one query and text in the other.
                            string sPaginas = reader.GetValue(7).ToString();
                            log.Add(sPaginas);
                            string sLxAxA = reader.GetString(8);
                            log.Add(sLxAxA);

                            // Peso and preciolista go through text and decimal.Parse, so any
                            // numeric column type is accepted. A NULL becomes empty text, and
                            // decimal.Parse then throws.
                            decimal iPeso = decimal.Parse(reader.GetValue(9).ToString());
                            log.Add(iPeso.ToString());
                            decimal iPreciolista = decimal.Parse(reader.GetValue(10).ToString());
                            log.Add(iPreciolista.ToString());
                            string sdescripcion = reader.GetString(11);
                            log.Add(sdescripcion);

                            //separemos la lxaxa
                            string[] lxaxa = sLxAxA.Split('X', 'x');
                            // Example: '10x20x10.34' splits into 10, 20 and 10.34, giving Largo
                            // 10, Alto 20 and Ancho 10.34. The second part is stored as height and
                            // the third as width. Fewer than three parts throws, and parts after
                            // the third are ignored.
                            Largo = decimal.Parse(lxaxa[0]);
                            log.Add(Largo.ToString());
                            Alto = decimal.Parse(lxaxa[1]);
                            log.Add(Alto.ToString());
                            Ancho = decimal.Parse(lxaxa[2]);
                            log.Add(Ancho.ToString());

                            // Named parameters carry every value. The dimensions, weight and price
                            // are bound as their decimal text.
                            MyConsulta = " INSERT INTO `actualiza_datos`(`sku`,`autor`,`formato`,`altaf`,`ultimocambiof`,`editorial`, " +
                                " `licencias`,`paginas`,`largo`,`alto`,`ancho`,`peso`,`preciolista`,`descripcion`) VALUES(" +
                                "@sku, @autor, @formato, @altaf, @ultimocambiof, " +
                                "@editorial, @licencias, @paginas, @largo, @alto, @ancho, @peso, @preciolista, @descripcion) ";
                            log.Add(MyConsulta);

                            using (myCon = new MySqlConnection(MyConexion))
                            {
                                myCon.Open();
                                using (MySqlCommand myCmd = new MySqlCommand(MyConsulta, myCon))
                                {
                                    myCmd.CommandType = System.Data.CommandType.Text;
                                    myCmd.Parameters.AddWithValue("@sku", sSKU);
                                    myCmd.Parameters.AddWithValue("@autor", sAutor.Trim());
                                    myCmd.Parameters.AddWithValue("@formato", sFormato.Trim());
                                    myCmd.Parameters.AddWithValue("@altaf", sAltaf.Trim());
                                    myCmd.Parameters.AddWithValue("@ultimocambiof", sultimocambiof.Trim());
                                    myCmd.Parameters.AddWithValue("@editorial", sEditorial);
                                    myCmd.Parameters.AddWithValue("@licencias", sLicencia);
                                    myCmd.Parameters.AddWithValue("@paginas", sPaginas);
                                    myCmd.Parameters.AddWithValue("@largo", Largo.ToString());
                                    myCmd.Parameters.AddWithValue("@alto", Alto.ToString());
                                    myCmd.Parameters.AddWithValue("@ancho", Ancho.ToString());
                                    myCmd.Parameters.AddWithValue("@peso", iPeso.ToString());
                                    myCmd.Parameters.AddWithValue("@preciolista", iPreciolista.ToString());
                                    myCmd.Parameters.AddWithValue("@descripcion", sdescripcion);
                                    myCmd.ExecuteNonQuery();
                                    // cont counts only rows whose insert completed, and it sizes
                                    // the arrays that follow.
                                    cont++;
                                }
                            }
                        }
                        catch (Exception Ex)
                        {
                            log.Add("Error " + Ex.Source + ", Descripción " + Ex.Message);
                            return;
                        }
                    }
                }
            }
            log.Add(cont + " registo(s) insertados");

            // The arrays are indexed by staged row number and share that index, one entry for
            // each row staged above.
            String[] AMS_SKU = new String[cont];
            String[] AMS_Formato = new String[cont];
            String[] AMS_ultimocambio = new String[cont];
            String[] AMS_Editorial = new String[cont];
            String[] AMS_Licencias = new String[cont];
            String[] AMS_Paginas = new String[cont];
            String[] AMS_Descripcion = new String[cont];
            decimal[] AMS_Peso = new decimal[cont];
            // Product id and difference start at 0 and stay 0 for any SKU that the lookup below
            // does not match.
            int[] AMS_product_id = new int[cont];
            int[] AMS_diferencia = new int[cont];
            decimal[] AMS_PrecioLista = new decimal[cont];
            decimal[] AMS_Largo = new decimal[cont];
            decimal[] AMS_Alto = new decimal[cont];
            decimal[] AMS_Ancho = new decimal[cont];

            /// Consulta de los productos a actualizar
            cont = 0;

            //Consulta de Producto a actualizar
            log.Add("Consulta en tabla actualiza_datos");

            // DATE_FORMAT keeps only the date and appends the literal 00:00:000. The result is
            // text shaped like yyyy/mm/dd 00:00:000, later bound as @fecha and written to
            // wp_posts.
            MyConsulta = "select sku, autor, formato, altaf, DATE_FORMAT(ultimocambiof, '%Y/%m/%d 00:00:000') as ultimocambiof, " +
                "\teditorial, licencias, paginas, largo, alto, ancho, peso, preciolista, descripcion " +
                "\tfrom actualiza_datos;";

            // The arrays were sized from the insert count, and each row read fills the next index
            // starting at 0.
            using (myCon = new MySqlConnection(MyConexion))
            {
                myCon.Open();
                using (MySqlCommand myCmd = new MySqlCommand(MyConsulta, myCon))
                {
                    using (downloadData = myCmd.ExecuteReader())
                    {
                        while (downloadData.Read())
                        {
                            // Autor and altaf are not copied. Columns 8 to 12 are read with
                            // GetDecimal, and the others as text.
                            AMS_SKU[cont] = downloadData.GetString(0);
                            AMS_Formato[cont] = downloadData.GetString(2);
                            AMS_ultimocambio[cont] = downloadData.GetString(4);
                            AMS_Editorial[cont] = downloadData.GetString(5);
                            AMS_Licencias[cont] = downloadData.GetString(6);
                            AMS_Paginas[cont] = downloadData.GetString(7);
                            AMS_Largo[cont] = downloadData.GetDecimal(8);
                            AMS_Alto[cont] = downloadData.GetDecimal(9);
                            AMS_Ancho[cont] = downloadData.GetDecimal(10);
                            AMS_Peso[cont] = downloadData.GetDecimal(11);
                            AMS_PrecioLista[cont] = downloadData.GetDecimal(12);
                            AMS_Descripcion[cont] = downloadData.GetString(13);
                            cont++;
                        }
                    }
                }
            }

            log.Add(cont + " registo(s) consultados");

            //Consulta de Producto y diferencia
            int cont2 = 0;
            log.Add("Consulta de producto y diferencia");

            // One lookup runs per staged SKU, each over its own connection.
            for (int i = 0; i < cont; i++)
            {
                //Consulta para saber si existe el producto en WooCommerce
                MyConsulta = " Select p.id, @fecha as fechaIntelisis, p.post_modified as fechaWooCom, " +
                " datediff(@fecha, p.post_modified) as diferencia " +
                " from wp_posts p inner " +
                " join wp_wc_product_meta_lookup pm on p.id = pm.product_id " +
                " where pm.sku = @sku; ";
                log.Add(MyConsulta);

                using (myCon = new MySqlConnection(MyConexion))
                {
                    myCon.Open();
                    using (MySqlCommand myCmd = new MySqlCommand(MyConsulta, myCon))
                    {
                        myCmd.Parameters.AddWithValue("@fecha", AMS_ultimocambio[i]);
                        myCmd.Parameters.AddWithValue("@sku", AMS_SKU[i]);
                        using (downloadData = myCmd.ExecuteReader())
                        {
                            // If the SKU matches several posts, the last row read wins. With no
                            // match, both values stay at their initial 0.
                            while (downloadData.Read())
                            {
                                AMS_product_id[i] = downloadData.GetInt32(0);
                                AMS_diferencia[i] = downloadData.GetInt32(3);
                            }
                        }
                    }
                }

                // cont2 counts lookups issued rather than matches, so it equals cont when the loop
                // ends.
                cont2++;
            }

            log.Add(cont2 + " registo(s) consultados");

            //Actualizar precio web = precio lista de Intelisis
            int cont3 = 0;
            log.Add("Consulta de producto y diferencia");
            // Every staged row is updated whatever its day difference, which is only written to
            // the log.
            for (int i = 0; i < cont; i++)
            {
                log.Add("----------");
                log.Add("diferencia " + AMS_diferencia[i] + " dias");
                // The calls run in this order, each over its own connection with no shared
                // transaction. A failure in one is logged and the next call still runs.
                Actualiza_wp_posts(AMS_Descripcion[i], AMS_ultimocambio[i], AMS_product_id[i], log, MyConexion);
                Actualiza_meta_lookup(AMS_PrecioLista[i], AMS_product_id[i], AMS_SKU[i], log, MyConexion);
                // _regular_price and _price both receive the list price, just as min_price and
                // max_price do in the lookup table. The decimals are written as their ToString
                // text.
                Actualiza_post_meta(AMS_product_id[i], "_regular_price", AMS_PrecioLista[i].ToString(), log, MyConexion);
                Actualiza_post_meta(AMS_product_id[i], "_weight", AMS_Peso[i].ToString(), log, MyConexion);
                Actualiza_post_meta(AMS_product_id[i], "_length", AMS_Largo[i].ToString(), log, MyConexion);
                Actualiza_post_meta(AMS_product_id[i], "_width", AMS_Ancho[i].ToString(), log, MyConexion);
                Actualiza_post_meta(AMS_product_id[i], "_height", AMS_Alto[i].ToString(), log, MyConexion);
                Actualiza_post_meta(AMS_product_id[i], "_price", AMS_PrecioLista[i].ToString(), log, MyConexion);
                // Paginas, formato and editorial are stored as meta keys too. Like the others,
                // they change only rows that already exist for the post.
                Actualiza_post_meta(AMS_product_id[i], "paginas", AMS_Paginas[i], log, MyConexion);
                Actualiza_post_meta(AMS_product_id[i], "formato", AMS_Formato[i], log, MyConexion);
                Actualiza_post_meta(AMS_product_id[i], "editorial", AMS_Editorial[i], log, MyConexion);
                // cont3 counts products processed, whether or not their updates succeeded.
                cont3++;

            }
            log.Add(cont3 + " registo(s) actualizados");


            log.Add("Fin de Proceso");
            #endregion
        }              

        /// <summary>
        /// Sets post_modified and post_modified_gmt to the same trimmed date text for the given id.
        /// Returns 1 on success and 0 after logging an exception, and logs the query text in both
        /// cases.
        /// </summary>
        public static int Actualiza_wp_posts(string descripcion, string ultimocambiof, int product_id, Log log, string cadenaMySql)
        {
            int iValor = 1;
            string MyConsulta;
            MyConsulta = "Update wp_posts " +
	                        "\tset post_modified\t= @fecha, "+
	                        "\tpost_modified_gmt\t= @fecha "+
                            "\twhere id\t\t\t= @id;";
            try
            {
                using (MySqlConnection myCon = new MySqlConnection(cadenaMySql))
                {
                    myCon.Open();
                    using (MySqlCommand myCmd = new MySqlCommand(MyConsulta, myCon))
                    {
                        myCmd.CommandType = System.Data.CommandType.Text;
                        myCmd.Parameters.AddWithValue("@fecha", ultimocambiof.Trim());
                        myCmd.Parameters.AddWithValue("@id", product_id);
                        myCmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception Ex)
            {
                log.Add("Error al actualizar wp_posts " + Ex.Message);
                iValor = 0;
            }
            log.Add(MyConsulta);

            return iValor;

        }

        /// <summary>
        /// Sets min_price and max_price both to the list price, only where product_id and the
        /// trimmed sku both match. Returns 1, or 0 after logging an exception.
        /// </summary>
        public static int Actualiza_meta_lookup(decimal preciolista, int product_id, string sku, Log log, string cadenaMySql)
        {
            int iValor = 1;
            string MyConsulta;

            MyConsulta = "Update wp_wc_product_meta_lookup " +
	                        "\tset min_price = @precio, " +
                            "\tmax_price = @precio " +
                            "\twhere product_id = @id " +
                            "\tand sku = @sku;";
            try
            {
                using (MySqlConnection myCon = new MySqlConnection(cadenaMySql))
                {
                    myCon.Open();
                    using (MySqlCommand myCmd = new MySqlCommand(MyConsulta, myCon))
                    {
                        myCmd.CommandType = System.Data.CommandType.Text;
                        myCmd.Parameters.AddWithValue("@precio", preciolista);
                        myCmd.Parameters.AddWithValue("@id", product_id);
                        myCmd.Parameters.AddWithValue("@sku", sku.Trim());
                        myCmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception Ex)
            {
                log.Add("Error al actualizar wp_wc_product_meta_lookup " + Ex.Message);
                iValor = 0;
            }
            log.Add(MyConsulta);
           

            return iValor;

        }

        /// <summary>
        /// Changes meta_value only for an existing row with this post_id and trimmed meta_key. When
        /// no row matches, nothing is written, since no insert is tried. Returns 1, or 0 after
        /// logging an exception.
        /// </summary>
        public static int Actualiza_post_meta(int product_id, string meta_key, string valor, Log log, string cadenaMySql)
        {
            int iValor = 1;
            string MyConsulta;
            MyConsulta = "Update wp_postmeta set meta_value = @valor "+
                "\twhere post_id = @id and meta_key = @clave;";
            try
            {
                using (MySqlConnection myCon = new MySqlConnection(cadenaMySql))
                {
                    myCon.Open();
                    using (MySqlCommand myCmd = new MySqlCommand(MyConsulta, myCon))
                    {
                        myCmd.CommandType = System.Data.CommandType.Text;
                        myCmd.Parameters.AddWithValue("@valor", valor.Trim());
                        myCmd.Parameters.AddWithValue("@id", product_id);
                        myCmd.Parameters.AddWithValue("@clave", meta_key.Trim());
                        myCmd.ExecuteNonQuery();
                    }
                }
               
            }
            catch (Exception Ex)
            {
                log.Add("Error al actualizar post_meta " + Ex.Message);
                iValor = 0;
            }
            log.Add(MyConsulta);
            return iValor;

        }
    }
}
