using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;

namespace ECBatch
{
    class ECConfigurationManager
    {
        static ECConfigurationManager _instance = new ECConfigurationManager();
        private Configuration config;

        public static ECConfigurationManager INSTANCE
        {
            get
            {
                return _instance;
            }
        }

        public void Init()
        {
            //When Local Config is set to true, then
            //Create ECBatch.exe file at Application data folder and rename it.
            //Read the config file as ECBatch.exe.config and keep any further 
            //configuration settings locally.
            //If I do not use this, we would need to ask for sudo/admin rights and 
            //write config settings everytime there is a change of config file. 
            //This way it will be read at application root and will not need admin permissions.
            bool bUseLocalConfig;
            bool.TryParse(ConfigurationSettings.AppSettings["UseLocalConfig"], out bUseLocalConfig);
            if (bUseLocalConfig)
            {
                string sUserDataPath = GetUserDataPath();
                string sCopyPath = Path.Combine(sUserDataPath, "ECBatch.exe");
                string sCopyConfig = sCopyPath + ".config";
                if (!File.Exists(sCopyConfig))
                {
                    Configuration configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                    File.Copy(configuration.FilePath, sCopyConfig);
                }

                if (!File.Exists(sCopyPath))
                {
                    File.WriteAllText(sCopyPath, "");
                }

                config = ConfigurationManager.OpenExeConfiguration(sCopyPath);
            }
            else
            {
                config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            }
        }

        public string GetParam(string paramName)
        {
            KeyValueConfigurationElement param = config.AppSettings.Settings[paramName];
            if (param != null)
            {
                return param.Value;
            }
            return "";
        }

        public void SaveConfigParam(string sConfigKey, string sConfigValue)
        {
            if (config.AppSettings.Settings[sConfigKey] != null)
            {
                config.AppSettings.Settings.Remove(sConfigKey);
            }

            config.AppSettings.Settings.Add(sConfigKey, sConfigValue);
            config.Save();
            ConfigurationManager.RefreshSection("appSettings");
        }

        private string GetUserDataPath()
        {
            string userDataPath = System.Environment.GetFolderPath(
                System.Environment.SpecialFolder.ApplicationData);

            userDataPath = Path.Combine(userDataPath, "ecbatch");

            if (!Directory.Exists(userDataPath))
            {
                Directory.CreateDirectory(userDataPath);
            }

            return userDataPath;
        }
    }
}
