/*
 * Loads UI.tsv rows into UISetting records when the instance is created. Parse runs a
 * SettingParser over the file and stores each row in pool, keyed by its primary key, and in the
 * data list. A later row whose key is already in pool is logged and skipped.
 */
using Framework.Logger;

namespace Framework.Setting
{
    public class UISettings : BaseCache<UISetting>
    {
        /// <summary>
        /// Created at type initialisation, so the first use of UISettings reads and parses the
        /// file.
        /// </summary>
        public static UISettings instance = new UISettings();

        public string fileName;        
        public SettingParser parser;

        public System.Collections.Generic.List<UISetting> data;

        public UISettings()
        {
            pool = new System.Collections.Generic.Dictionary<string, UISetting>();
            data = new System.Collections.Generic.List<UISetting>();
            fileName = "UI.tsv";
            Parse();
        }

        public void Parse()
        {
            // pool and data are not cleared here, so calling Parse again logs every key as a
            // duplicate and adds nothing.
            parser = new SettingParser(fileName);
            parser.Parse();
            System.Collections.Generic.Dictionary<string, TableRow>.Enumerator iter = parser.rows.GetEnumerator();
            while (iter.MoveNext())
            {              
                TableRow row = iter.Current.Value;
                UISetting setting = new UISetting(row);
                if (pool.ContainsKey(row.primaryKey))
                {
                    Debugger.LogError("settings is contains key " + row.primaryKey);
                    continue;
                }
                pool.Add(row.primaryKey, setting);
                data.Add(setting);
            }
        }
    }

    public class UISetting
    {
        public string uiName;
        public bool needUpdate;
        public bool needMask;
        public string preAction;
        public int uiLayer;

        /// <summary>
        /// Values are cast with no conversion, so each column must already hold the field's type.
        /// </summary>
        public UISetting(TableRow row)
        {
            uiName = (string)row.Get("uiName");
            needUpdate = (bool)row.Get("needUpdate");
            needMask = (bool)row.Get("needMask");
            preAction = (string)row.Get("preAction");
            uiLayer = (int)row.Get("uiLayer");
        }
    }
}
