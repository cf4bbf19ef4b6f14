/*
 * Holds the gateway's LAN options and persists them per gateway name as XML under the user's
 * application-data folder. LoadConfiguration reads that file and falls back to default values on
 * any failure. SaveConfiguration first loads the stored copy and writes only when it differs from
 * the current object, creating the missing folder on the way. The public fields and the
 * parameterless constructor are what XmlSerializer needs to round-trip the object.
 */
using System;

namespace CALRATOR.ModBusAPI
{
    [Serializable]
    public class ModBusGatewaySettings
    {
        #region serialization feature
        public bool EnableLANClients;
        public int TcpPortNumber = 5001;
        public int TimeToTransactionEMUms = 50;
        public bool RunAfterLoad = false;

        public ModBusGatewaySettings() { }
        /// <summary>
        /// Copies all four persisted fields; keep it in step with Equals when a field is added.
        /// </summary>
        public ModBusGatewaySettings(ModBusGatewaySettings src)
        {
            this.EnableLANClients = src.EnableLANClients;
            this.RunAfterLoad = src.RunAfterLoad;
            this.TcpPortNumber = src.TcpPortNumber;
            this.TimeToTransactionEMUms = src.TimeToTransactionEMUms;
        }
        public ModBusGatewaySettings(bool enableLANClients, bool runAfterLoad, int tcpPortNumber, int timeToTransactionEMUms)
        {
            this.EnableLANClients = enableLANClients;
            this.RunAfterLoad = runAfterLoad;
            this.TcpPortNumber = tcpPortNumber;
            this.TimeToTransactionEMUms = timeToTransactionEMUms;
        }
        #endregion

        /// <summary>
        /// Builds ApplicationData\&lt;assembly name&gt;\gateway_&lt;name&gt;.bin; the content is
        /// XML despite the extension.
        /// </summary>
        private static string GetConfigFileFullName(string gatewayName) 
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + 
                '\\' + System.Reflection.Assembly.GetExecutingAssembly().GetName().Name + "\\gateway_" + gatewayName + ".bin";
        }

        public bool SaveConfiguration(string gatewayName, ref string errorMessage)
        {
            ModBusGatewaySettings formerSettings = LoadConfiguration(gatewayName);

            bool retVal = true;

            // Because a missing or unreadable file loads as defaults, saving settings equal to the
            // defaults writes nothing and returns true.
            if ((formerSettings == null) || (formerSettings.Equals(this) == false))
            {
                System.Xml.Serialization.XmlSerializer xmlSerializer = new System.Xml.Serialization.XmlSerializer(typeof(ModBusGatewaySettings));

                System.IO.FileStream fileOut = null;
                bool needCreateDirs = false;
                // A first attempt that fails with DirectoryNotFoundException sets needCreateDirs,
                // so the next pass creates the folder (the path up to the last backslash) and
                // opens the file again. Any other exception ends the loop with fileOut null and
                // its message in errorMessage.
                do
                {
                    try
                    {
                        if (needCreateDirs == true)
                        {
                            System.IO.Directory.CreateDirectory(GetConfigFileFullName(gatewayName).Substring(0, GetConfigFileFullName(gatewayName).LastIndexOf('\\')));
                            needCreateDirs = false;
                        }
                        // FileMode.Create truncates an existing file.
                        fileOut = new System.IO.FileStream(GetConfigFileFullName(gatewayName), System.IO.FileMode.Create);
                    }
                    catch (Exception exc)
                    {
                        needCreateDirs = (exc is System.IO.DirectoryNotFoundException);
                        errorMessage = exc.Message;
                    }
                } while ((fileOut == null) && (needCreateDirs != false));


                if (fileOut != null)
                {
                    try
                    {
                        xmlSerializer.Serialize(fileOut, this);
                        fileOut.Flush();
                    }
                    catch (Exception exc)
                    {
                        errorMessage = exc.Message;
                        retVal = false;
                    }
                    finally
                    {
                        fileOut.Close();
                    }
                }
                else
                    retVal = false;
            }

            return retVal;
        }

        /// <summary>
        /// Compares the four persisted fields; it is a private overload separate from
        /// object.Equals, used by SaveConfiguration to skip unchanged saves.
        /// </summary>
        private bool Equals(ModBusGatewaySettings y)
        {
            return (EnableLANClients == y.EnableLANClients) && (RunAfterLoad == y.RunAfterLoad) &&
                (TcpPortNumber == y.TcpPortNumber) && (TimeToTransactionEMUms == y.TimeToTransactionEMUms);
        }

        public static ModBusGatewaySettings LoadConfiguration(string gatewayName)
        {
            ModBusGatewaySettings retVal = null;

            try
            {
                System.IO.FileStream fileIn = new System.IO.FileStream(GetConfigFileFullName(gatewayName), System.IO.FileMode.Open);

                System.Xml.Serialization.XmlSerializer xmlSerializer = new System.Xml.Serialization.XmlSerializer(typeof(ModBusGatewaySettings));
                System.Xml.XmlReaderSettings readerSettings = new System.Xml.XmlReaderSettings();
                // DTDs are refused and external resources are not resolved; CloseInput makes
                // disposing the reader close fileIn as well.
                readerSettings.DtdProcessing = System.Xml.DtdProcessing.Prohibit;
                readerSettings.XmlResolver = null;
                readerSettings.CloseInput = true;
                using (System.Xml.XmlReader reader = System.Xml.XmlReader.Create(fileIn, readerSettings))
                    retVal = (ModBusGatewaySettings)xmlSerializer.Deserialize(reader);

                fileIn.Close();
            }
            catch (Exception)
            {
                // Any failure, including a missing file, yields the defaults: port 5001, 50 ms,
                // LAN clients and auto-run off.
                retVal = new ModBusGatewaySettings();
            }

            return retVal;
        }
    }
}
