// Stand-in for the maker's ConnectServerVEMIS library, which can't be had here: it reads the
// connection string of one database from a settings file in the working directory.
using System.IO;

namespace ConnectServerVEMIS
{
    public class StringConnectServerVEMIS
    {
        /// <summary>The connection string, or null when the settings file can't be read.</summary>
        public string StringConnect;

        public StringConnectServerVEMIS(string fileName)
        {
            try
            {
                StringConnect = File.ReadAllText(fileName).Trim();
            }
            catch (IOException)
            {
                StringConnect = null;
            }
        }
    }
}
