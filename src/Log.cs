/*
 * Appends timestamped lines to a per-day text file inside the folder passed to the constructor.
 * Each Add call creates the folder if it is missing, then reopens the file just long enough to
 * write one line.
 */
using System;
using System.IO;

namespace Interface_Actualiza_Datos
{
    public class Log
    {
        readonly string Path;

        public Log(string Path)
        {
            this.Path = Path;
        }

        public void Add(string sLog)
        {
            CreateDirectory();

            string strNameFile  = GetNameFile();
            string strTxtTofile = DateTime.Now + " - " + sLog + Environment.NewLine;

            StreamWriter oSWriter = new StreamWriter(Path + @"/" + strNameFile, true);
            oSWriter.Write(strTxtTofile);
            oSWriter.Close();
        }

        /// <summary>
        /// Month and day are not zero-padded, so month 3 and day 5 give a name ending _3_5.txt. A
        /// new file starts with each calendar day.
        /// </summary>
        private string GetNameFile()
        {
            //Prefijo + FechaSistema + Extension
            return "log_ActualizaDatos_" + DateTime.Now.Year + "_" + DateTime.Now.Month + "_" + DateTime.Now.Day + ".txt";
        }

        private void CreateDirectory()
        {
            //Crear directorio en caso que no exista
            try
            {
                if (!Directory.Exists(Path))
                {
                    Directory.CreateDirectory(Path);
                }

            }
            catch (DirectoryNotFoundException dnse)
            {
                // Only a DirectoryNotFoundException is rewrapped, as a plain Exception with the
                // same message.
                throw new Exception(dnse.Message);
            }
        }
    }
}
