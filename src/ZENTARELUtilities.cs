/*
 * Static helpers for a Windows Forms app: a folder picker and an Excel-to-CSV converter.
 * ExcelToCSV opens the workbook through the ACE OLE DB provider and reads the first table in its
 * schema list. It then writes a header line of column names and one line per data row, passing
 * each value through CSVField for quoting. The CSV goes next to the source file under the same
 * base name.
 */
using System;
using System.Data.OleDb;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using System.Data;

namespace MireTix
{
    public class ZENTARELUtilities
    {
        /// <summary>
        /// Static method that returns a folder path from a 
        /// browse generic folder form
        /// </summary>
        /// <returns>the selected path</returns>
        public static String BrowseFolder()
        {
            FolderBrowserDialog fbDialog = new FolderBrowserDialog();
            fbDialog.ShowNewFolderButton = true;

            if (fbDialog.ShowDialog() == DialogResult.OK)
                return fbDialog.SelectedPath;

            // Cancelling the dialog gives an empty string, not null, so callers test for "".
            return "";
        }

        /// <summary>
        /// Static method that converts an excel to csv file
        /// </summary>
        /// <param name="path">excel file name</param>
        /// <returns>the csv file name, empty on error</returns>
        public static String ExcelToCSV(String path)
        {
            String file = "";

            OleDbConnection myConnection = new OleDbConnection("Provider=Microsoft.ACE.OLEDB.12.0;" + 
                "Data Source=" + path + ";Extended Properties=Excel 12.0 XML;");
            OleDbDataReader dr;
            
            //open connection
            try
            {
                myConnection.Open();

                DataTable dt = myConnection.GetSchema("Tables");
                // Column 2 of an OLE DB Tables schema row is TABLE_NAME, and only the first listed
                // table is read; a workbook with no tables throws here and ends in the general
                // catch below.
                String tableName = dt.Rows[0].ItemArray[2].ToString();

                OleDbCommand command = new OleDbCommand(String.Format("SELECT * FROM [{0}]", tableName), myConnection);
                dr = command.ExecuteReader();
            }
            catch (ThreadInterruptedException)
            {
                // Rethrown so that the general catch does not swallow a thread interruption.
                throw;
            }
            catch (Exception e)
            {
                MessageBox.Show(String.Format("An unexpected exception was caught reading in the .xls file! {0}", e.ToString()));
                myConnection.Close();
                return "";
            }

            //Write the reader to the csv file
            String p = Path.GetDirectoryName(path);
            String filename = Path.GetFileNameWithoutExtension(path);
            // For example, C:\data\book.xlsx becomes C:\data\book.csv, and an existing file of
            // that name is overwritten.
            file = p + "\\" + filename + ".csv";

            StreamWriter sw;
            try
            {
                sw = new StreamWriter(file);
            }
            catch
            {
                // If the writer cannot be created, the reader and connection are closed before the
                // exception propagates.
                dr.Close();
                myConnection.Close();
                throw;
            }

            try
            {
                // A sheet with no rows leaves an empty CSV file, and its name is still returned.
                if (dr.HasRows)
                {
                    DataTable schema = dr.GetSchemaTable();
                    Object[] items = new Object[schema.Rows.Count];

                    String headerText;
                    headerText = CSVField(schema.Rows[0]["ColumnName"]);

                    for (int j = 1; j < schema.Rows.Count; j++)
                        headerText = headerText + "," + CSVField(schema.Rows[j]["ColumnName"]);

                    sw.WriteLine(headerText);

                    while (dr.Read())
                    {
                        int num;
                        // GetValues fills items, sized to the column count, and returns how many
                        // values it copied.
                        num = dr.GetValues(items);
                        
                        String lineText = CSVField(items[0]);
                        for (int i = 1; i < num; i++)
                            lineText = lineText + "," + CSVField(items[i]);
                       
                        sw.WriteLine(lineText);
                    }
                }
            }
            catch
            {
                // An error while writing returns "", but the partly written file stays on disk.
                file = "";
            }
            finally
            {
                sw.Close();
                dr.Close();
                myConnection.Close();
            }

            return file;
        }

        /// <summary>
        /// A value as a csv field: quoted, its quotes doubled, when it holds a comma, a quote or a line break
        /// </summary>
        private static String CSVField(Object value)
        {
            String text = value.ToString();
            // For example, a"b,c becomes "a""b,c".
            if (text.IndexOfAny(new char[] { ',', '"', '\r', '\n' }) != -1)
                text = "\"" + text.Replace("\"", "\"\"") + "\"";
            return text;
        }
    }
}
