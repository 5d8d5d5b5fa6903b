/*
 * Holds the settings for a new database's data and log files as strings and turns them into a SQL
 * Server CREATE DATABASE statement for DatabaseConfigurator.CreateDatabase.
 */
namespace Draderel.Common.Database
{
    public class Database
    {
        public string DatabaseName;

        public string DataFileName;

        public string DataPathName;

        public string DataFileSize;

        public string DataFileGrowth;

        public string LogFileName;

        public string LogPathName;

        public string LogFileSize;

        public string LogFileGrowth;

        public override string ToString()
        {
            // Values are joined in unescaped, so sizes and growths must already be valid SQL such
            // as 10MB and paths must not contain single quotes.
            return " CREATE DATABASE " + this.DatabaseName + " ON PRIMARY " + " (NAME = " + this.DataFileName + ", " + " FILENAME = '" + this.DataPathName + "', " + " SIZE =" + this.DataFileSize + ", MAXSIZE = UNLIMITED, FILEGROWTH =" + this.DataFileGrowth + ") " + " LOG ON (NAME =" + this.LogFileName + ", " + " FILENAME = '" + this.LogPathName + "', " + " SIZE =" + this.LogFileSize + ", " + " MAXSIZE = UNLIMITED, FILEGROWTH =" + this.LogFileGrowth + ") ";
        }
    }
}
