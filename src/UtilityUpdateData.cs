/*
 * Keeps a list of data tables, downloads the checked ones as text, saves them under the project's
 * data folder and can cut the saved files down for a demo. Init adds the known tables without
 * duplicates, UpdateTables fetches each checked table through an XmlLoaderRequest, once per
 * LanguageE value for per-language tables, and ResultRequest writes each reply to disk and stamps
 * its entry. CutForDemo filters saved .txt files by field values and strips listed entries from
 * dialogue CSV files.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Assets.Scripts.AppData;
using Assets.Scripts.Windows.ThemeSelectionWindow.Data;

public class UtilityUpdateData : MonoBehaviour
{
    /// <summary>
    /// One remote table: IsCheck selects it for UpdateTables and Remove, IsMirrow adds a mirror
    /// flag to the request URL, useLang asks for one file per language, and lang and TimeUpdate
    /// record the last request and save.
    /// </summary>
    [Serializable]
    public class UtilityTableData
    {
        public string Name;
        public bool IsCheck;
        public bool IsMirrow;
        public string lang;
        public string TimeUpdate = "0/00/00 - 00:00";
        public bool useLang = true;

        public UtilityTableData(string Name, bool useLang = true, bool isMirrow = false)
        {
            this.Name = Name;
            this.IsMirrow = isMirrow;
            this.useLang = useLang;
        }
        public UtilityTableData(UtilityTableData data)
        {
            Copy(data);
        }
        /// <summary>
        /// Entries match on Name and IsMirrow alone. This overload does not override object.Equals,
        /// so it is used only where called explicitly, as in IsConstrain.
        /// </summary>
        public bool Equals(UtilityTableData data)
        {
            if (this.Name == data.Name && this.IsMirrow == data.IsMirrow)
            {
                return true;
            }
            return false;
        }
        public void Copy(UtilityTableData data)
        {
            this.Name = data.Name;
            this.IsCheck = data.IsCheck;
            this.IsMirrow = data.IsMirrow;
            this.useLang = data.useLang;
            this.TimeUpdate = data.TimeUpdate;
            this.lang = data.lang;
        }
    }
    private XmlLoaderRequest _xmlLoaderRequest;
    public string saveLocalPath = "Resources/PartyData";
    public List<UtilityTableData> TablesList = new List<UtilityTableData>();

    public enum LanguageE
    {
        en,
        ru
    }

    /// <summary>
    /// Fills the list only when it is empty, so serialized entries keep their flags and timestamps.
    /// </summary>
    public void Start()
    {
        if (TablesList.Count <= 0)
        {
            Init();
        }
    }
    /// <summary>
    /// Init on a non-empty list only appends missing names; nothing is removed or reset.
    /// </summary>
    public void SyncTable()
    {
        Init();
        Debug.Log("------SyncTable Complete-----");
    }
    private bool IsConstrain(UtilityTableData data)
    {
        return TablesList.Exists(e => e.Equals(data));
    }
    // создай список таблиц, можно указать таблицы с зеркальным содержимым по паре, для корректность обновления
    private void Init()
    {
        // Lists the 27 known tables: false as second argument means one language-free file, and
        // true as third marks the two mirrored tables, visitors and compatibility decor.
        var ensure = new List<UtilityTableData>();
        ensure.Add(new UtilityTableData(PartyData.themesFileName));
        ensure.Add(new UtilityTableData(PartyData.roomsFileName));
        ensure.Add(new UtilityTableData(PartyData.feedFileName));
        ensure.Add(new UtilityTableData(PartyData.expFileName, false));
        ensure.Add(new UtilityTableData(PartyData.personFileName));
        ensure.Add(new UtilityTableData(PartyData.calendarFileName, false));
        ensure.Add(new UtilityTableData(PartyData.placesFileName, false));
        ensure.Add(new UtilityTableData(PartyData.popUpFileName, false));
        ensure.Add(new UtilityTableData(PartyData.visitorsFileName, false, true));
        ensure.Add(new UtilityTableData(PartyData.peopleTmplFileName, false, false));
        ensure.Add(new UtilityTableData(PartyData.itemsFileName));
        ensure.Add(new UtilityTableData(PartyData.dayEventsFileName));
        ensure.Add(new UtilityTableData(PartyData.advertiseFileName, false));
        ensure.Add(new UtilityTableData(PartyData.tipFileName));
        ensure.Add(new UtilityTableData(PartyData.eventsFileName));
        ensure.Add(new UtilityTableData(PartyData.decorBehFileName, false));
        ensure.Add(new UtilityTableData(PartyData.compatibilityDecorFileName, false, true));
        ensure.Add(new UtilityTableData(PartyData.hintFileName));
        ensure.Add(new UtilityTableData(PartyData.dialogNpcFileName));
        ensure.Add(new UtilityTableData(PartyData.dayTriggersFileName));
        ensure.Add(new UtilityTableData(PartyData.audioFileName, false));
        ensure.Add(new UtilityTableData(PartyData.crowdMapFileName, false));
        ensure.Add(new UtilityTableData(PartyData.questsFileName));
        ensure.Add(new UtilityTableData(PartyData.questTriggersFileName));
        ensure.Add(new UtilityTableData(PartyData.topPersonFileName, false));
        ensure.Add(new UtilityTableData(PartyData.topPersonNamesFileName));
        ensure.Add(new UtilityTableData(PartyData.gameRanksFileName));

        TablesList.AddRange(ensure.Where(e=>IsConstrain(e)==false));
    }

   
    public void Remove()
    {
        TablesList.RemoveAll(e => e.IsCheck);
        ApplyPrefab();
    }
    public void CheckAll()
    {
        TablesList.ForEach(e => e.IsCheck = true);
        ApplyPrefab();
    }
    public void UnCheckAll()
    {
        TablesList.ForEach(e => e.IsCheck = false);
        ApplyPrefab();
    }
    /// <summary>
    /// Uses the cached loader, else the one on this GameObject, else adds one, before requesting
    /// every checked table.
    /// </summary>
    public void UpdateTables()
    {

        if (_xmlLoaderRequest == null)
        {
            _xmlLoaderRequest = this.GetComponent<XmlLoaderRequest>();
            if (_xmlLoaderRequest == null)
            {
                _xmlLoaderRequest = this.gameObject.AddComponent<XmlLoaderRequest>();
            }
        }
        foreach (var e in TablesList)
        {
            if (e.IsCheck)
            {
                LoadTable(e);
            }
        }

        ApplyPrefab();
    }

    private void ApplyPrefab()
    {
    }

    /// <summary>
    /// The URL is PartyData._googleDrive + Name, plus an underscore and the language for
    /// per-language tables, plus &amp;mirrow=true for mirrored ones; a mirrored per-language table
    /// T gives T_en&amp;mirrow=true and T_ru&amp;mirrow=true.
    /// </summary>
    private void LoadTable(UtilityTableData data)
    {
        var mirrow = string.Empty;
        if (data.IsMirrow) mirrow = "&mirrow=true";

        Debug.Log("____data ="+ data.Name+ "____"+data.useLang);

        if (data.useLang)
        {
            var langs = Enum.GetNames(typeof(LanguageE));
            foreach (var lang in langs)
            {
                string url = PartyData._googleDrive + data.Name + "_" + lang + mirrow;
                // lang is written onto the shared data object before each request, and that object
                // is handed to the callback, where ResultRequest reads data.lang to name the file.
                data.lang = lang;
                _xmlLoaderRequest.GetTextEditor(url, ResultRequest, RequestError, data);
            }
        }
        else
        {
            string url = PartyData._googleDrive + data.Name + mirrow;
            _xmlLoaderRequest.GetTextEditor(url, ResultRequest, RequestError,data);
        }
    }

    /// <summary>
    /// Empty replies are ignored, leaving no file and the old TimeUpdate. Otherwise the file is
    /// named Name or Name_lang and TimeUpdate is built without zero padding, so 9:05 appears as
    /// 9:5.
    /// </summary>
    private void ResultRequest(string json, UtilityTableData data)
    {
        if (json.Length > 0)
        {
            Debug.Log("-------" + name + " update successful----" + data.lang);

            var fileName = !data.useLang ? data.Name : data.Name + "_" + data.lang;
            SaveToTextAsset(json, fileName);

             var time = DateTime.Now;
             data.TimeUpdate = time.Day + "/" + time.Month + "/" + time.Year + " - " + time.Hour + ":" + time.Minute;
        }
    }
    // сохранить как текстовый ассет - при использование изменить разрешение
    private void SaveToTextAsset(string text, string name)
    {
        // Overwrites Application.dataPath/saveLocalPath/name.txt; File.WriteAllText throws
        // DirectoryNotFoundException if that folder does not exist.
        File.WriteAllText(Application.dataPath + "/" + saveLocalPath + "/" + name + ".txt", text);
    }
    public void RequestError(string error) { Debug.Log("-----ERROR =" + error); }
    // библиотека не дала возможность работать с но сложными структурами - скрпитом отбираем для демки минимум
    public void CutForDemo()
    {
        // Files are matched by substring of their full path, and each ProccesFile call rewrites
        // the file, so a second call filters the already cut result; Calendar lines survive only
        // with month 1 or 2 and a listed day type.
        var localFilesPath = Application.dataPath + "/" + saveLocalPath;
        var txtFiles = Directory.GetFiles(localFilesPath, "*.txt");

        foreach (var file in txtFiles)
        {
            // вырезаем дни из календаря
            if (file.Contains("Calendar"))
            {
                //cutting, month 1,2
                ProccesFile(file, "month", "1", "2");
                ProccesFile(file, "dayType", "Common", "Blue", "Yellow", "All");
            }

            if (file.Contains("DayEvents_"))
            {
                // дни из ивента
                ProccesFile(file, "month", "1", "2");
                // чтобы не было в игре триггер ивентов для старта сессии
                ProccesFile(file, "grade", "Common", "Blue", "Yellow", "All");
            }
            if (file.Contains("CrowdMap"))
            {
                // только мех ивентов
                ProccesFile(file, "CrowdColor", "Common", "Blue", "Yellow", "All");
            }
            if (file.Contains("Theme_"))
            {
                ProccesFile(file, "dayType", "Common", "Blue", "Yellow", "All");
            }

            if (file.Contains("Person_"))
            {
                ProccesFile(file, "grade", "Common", "Blue", "Yellow", "All");
            }

            if (file.Contains("Item_"))
            {
                ProccesFile(file, "dayType", "Common", "Blue", "Yellow", "All");
            }
            if (file.Contains("Room_"))
            {
                ProccesFile(file, "dayType", "Common", "Blue", "Yellow", "All");
            }
        }
        // диалоги вырезаем
        var uldPath = Application.dataPath + "/Dialogue System/TestDialogs";
        var csvFiles = Directory.GetFiles(uldPath, "*.csv");
        foreach (var file in csvFiles)
        {
            if (file.Contains("DialogEntriesList"))
            {
                ProccesDialogFile(file,
                    "28", "29", "30", "35", "36","37", "38", "39", "40", "41", "42","43", // Person 
                    "44", "45","47", "48", "49", "50", // Room 
                    "51", "52", // Subject
                    "53", "54", "55","56", "57", "58", "59", "60"); // Theme
            }
        }

    }
    /// <summary>
    /// Keeps the header line and removes each later line whose text before the first underscore
    /// equals a listed value: 28_x goes when 28 is listed, 280_x stays. Removal by value takes one
    /// copy per match, so duplicates all go.
    /// </summary>
    private void ProccesDialogFile(string path, params string[] values)
    {
        var lines = File.ReadAllLines(path);
        var linesR = new List<string>();
        linesR = lines.ToList();

        for (int i = 1; i < lines.Length; i++)
        {
            string[] input = lines[i].Split(new char[] { '_' });
            if (values.Any(input[0].Equals))
            {
                linesR.Remove(lines[i]);
            }
        }

        Debug.Log("- CutFile: " + path + " ["+linesR.Count+"/"+lines.Length+"]");
        File.WriteAllLines(path, linesR.ToArray());
    }

    /// <summary>
    /// Keeps lines whose key field equals a listed value, restores the array brackets and
    /// overwrites the file. Every line needs the key, since a missing key yields index -1 and
    /// IsAcceptable throws, and at least one line must survive for CastToJsonArray.
    /// </summary>
    private void ProccesFile(string path, string key, params string[] values)
    {
       
        var lines = File.ReadAllLines(path);
        var accepted = lines.Where(line => IsAcceptable(line, key, values)).ToArray();

        // fix json format
        Debug.Log("- CutFile: " + path + " ["+accepted.Length+"/"+lines.Length+"]");
        CastToJsonArray(ref  accepted);

        File.WriteAllLines(path, accepted);
    }

    /// <summary>
    /// Puts [ before the first line and, unless the last ends in ], trims its trailing commas and
    /// adds ]; kept lines {"a":1}, and {"a":2}, become [{"a":1}, and {"a":2}].
    /// </summary>
    private void CastToJsonArray(ref string[] data)
    {
        if (data[0][0] != '[')
        {
            data[0] = '[' + data[0];
        }

        var count = data.Length - 1;
        if (data[count][data[count].Length-1] != ']')
        {
            data[count] = data[count].TrimEnd(',') + ']';
        }
    }

    /// <summary>
    /// Splitting on double quotes puts a key's value two pieces after it: in {"month":"1"} the
    /// pieces are {, month, :, 1, }, so month at 1 returns 3. The first piece equal to key wins;
    /// none gives -1.
    /// </summary>
    private static int GetElementId(string[] fields,string key)
    {
        for (int i = 0, j = fields.Length; i < j; i++)
        {
            if (fields[i].Equals(key)) return i + 2;
        }
        return -1;
    }

    private bool IsAcceptable(string line, string elementKey, params string[] values)
    {
        var input = line.Split(new char[] { '"' });
        return values.Any(value => input[GetElementId(input, elementKey)].Equals(value));
    }

}
