/*
 * Holds the game's stored options and five ten-slot score tables as an ApplicationSettingsBase
 * subclass. Every property reads and writes through the base indexer by string key. The base class
 * loads all values from the user settings store on first access and keeps them in memory after
 * that. Default hands out one shared instance, marked synchronized so that indexer calls from
 * different threads are serialized. Each score table is spread over four parallel sets of
 * properties (Name, Second, mode and Date), and a table's slot is the four properties that end in
 * the same digit.
 */
using System;
using System.Configuration;

namespace Shisen.Properties
{
    /// <summary>
    /// The user's options and the five hall-of-fame tables. Every value is user-scoped, so Save()
    /// keeps it in the user's settings file between runs.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// SettingsBase.Synchronized flags the instance it receives as synchronized and returns
        /// that same object, which is why the cast back to Settings succeeds. As a static readonly
        /// field, it is built once, when the class is first used. Every caller of Default therefore
        /// shares one set of in-memory values.
        /// </summary>
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        /// <summary>
        /// Other code should go through this instance. A separately constructed Settings loads its
        /// own copy of the values, so writes made through one object are not visible through the
        /// other.
        /// </summary>
        public static Settings Default { get { return defaultInstance; } }
        /// <summary>
        /// Every property below passes a key string to the base indexer, and that key must name a
        /// declared setting. A key that does not match any setting throws
        /// SettingsPropertyNotFoundException when it is accessed, not when it is compiled.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("EN")]
        public string Language { get { return (string)this["Language"]; } set { this["Language"] = value; } }
        /// <summary>
        /// This starts as true in a fresh store, and nothing in this class clears it. Code that
        /// reads it has to set it to false and then call Save() for the next run to see the change.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool firstRun { get { return (bool)this["firstRun"]; } set { this["firstRun"] = value; } }
        /// <summary>
        /// The int settings are unboxed with a plain cast, so the stored object has to be an Int32.
        /// The typed setter guarantees that. When the store holds no value yet, the attribute text
        /// "2" is converted to an Int32.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("2")]
        public int size { get { return (int)this["size"]; } set { this["size"] = value; } }
        /// <summary>
        /// The setter stores any int it is given, and this class checks no range. Any bounds must
        /// be enforced by the code that reads the value.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("3")]
        public int speed { get { return (int)this["speed"]; } set { this["speed"] = value; } }
        /// <summary>
        /// This also accepts any int without a check.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("2")]
        public int level { get { return (int)this["level"]; } set { this["level"] = value; } }
        /// <summary>
        /// This is independent of the per-slot mode fields in the score tables below: changing it
        /// rewrites none of them.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("1")]
        public int gameMode { get { return (int)this["gameMode"]; } set { this["gameMode"] = value; } }
        /// <summary>
        /// Only the number is stored, and this class places no bound on it.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("0")]
        public int tileSet { get { return (int)this["tileSet"]; } set { this["tileSet"] = value; } }
        [UserScopedSetting, DefaultSettingValue("3")]
        public int backGround { get { return (int)this["backGround"]; } set { this["backGround"] = value; } }
        /// <summary>
        /// The property name and the key string share this exact spelling and must stay identical.
        /// Renaming only one of them makes the lookup fail, and renaming both orphans any value
        /// already saved under the old key.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string backGrounBitmap { get { return (string)this["backGrounBitmap"]; } set { this["backGrounBitmap"] = value; } }
        /// <summary>
        /// This is the only double setting. The default text "1" converts to 1.0. The getter
        /// unboxes with (double), so the stored object must be a Double. The typed setter always
        /// boxes a double, but an int written straight through the base indexer would make the next
        /// read throw.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("1")]
        public double zoomValue { get { return (double)this["zoomValue"]; } set { this["zoomValue"] = value; } }
        /// <summary>
        /// Boolean flag that starts as false, as do most of the flags below.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool mouseKeyboard { get { return (bool)this["mouseKeyboard"]; } set { this["mouseKeyboard"] = value; } }
        /// <summary>
        /// The spelling is used as the stored key. Correcting it in both places would make the
        /// setting fall back to false for anyone who already has a saved value under this name.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool unsovableGame { get { return (bool)this["unsovableGame"]; } set { this["unsovableGame"] = value; } }
        /// <summary>
        /// Boolean that starts as false.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool suppress3D { get { return (bool)this["suppress3D"]; } set { this["suppress3D"] = value; } }
        /// <summary>
        /// Apart from firstRun, this is the only flag whose default is true.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool animatedLinks { get { return (bool)this["animatedLinks"]; } set { this["animatedLinks"] = value; } }
        /// <summary>
        /// Boolean that starts as false.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool suppressBeep { get { return (bool)this["suppressBeep"]; } set { this["suppressBeep"] = value; } }
        /// <summary>
        /// Boolean that starts as false. Like every setter here, its setter raises the base
        /// SettingChanging event first, and a handler that sets Cancel leaves the old value in
        /// place.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool CheatMode { get { return (bool)this["CheatMode"]; } set { this["CheatMode"] = value; } }
        /// <summary>
        /// Boolean that starts as false, and nothing in this class sets it.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool DemoUsed { get { return (bool)this["DemoUsed"]; } set { this["DemoUsed"] = value; } }
        /// <summary>
        /// These are the names for the ten slots of the Hs14 table. For example, slot 3 is
        /// Hs14Name3, Hs14Second3, Hs14mode3 and Hs14Date3. Moving an entry to another slot means
        /// rewriting all four of them, or the slot ends up mixing fields from two entries.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string Hs14Name0 { get { return (string)this["Hs14Name0"]; } set { this["Hs14Name0"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")]
        public string Hs14Name1 { get { return (string)this["Hs14Name1"]; } set { this["Hs14Name1"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")]
        public string Hs14Name2 { get { return (string)this["Hs14Name2"]; } set { this["Hs14Name2"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")]
        public string Hs14Name3 { get { return (string)this["Hs14Name3"]; } set { this["Hs14Name3"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")]
        public string Hs14Name4 { get { return (string)this["Hs14Name4"]; } set { this["Hs14Name4"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")]
        public string Hs14Name5 { get { return (string)this["Hs14Name5"]; } set { this["Hs14Name5"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")]
        public string Hs14Name6 { get { return (string)this["Hs14Name6"]; } set { this["Hs14Name6"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")]
        public string Hs14Name7 { get { return (string)this["Hs14Name7"]; } set { this["Hs14Name7"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")]
        public string Hs14Name8 { get { return (string)this["Hs14Name8"]; } set { this["Hs14Name8"] = value; } }
        /// <summary>
        /// Slot 9 is the last one, and there is no Name10. A table therefore holds at most ten
        /// entries, and inserting into a full table has to push one entry out.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string Hs14Name9 { get { return (string)this["Hs14Name9"]; } set { this["Hs14Name9"] = value; } }
        /// <summary>
        /// Seconds for each Hs14 slot, all 0 in a fresh store. A new table thus reads as ten
        /// entries with empty names and zero time. This class keeps no count or "filled" flag, so
        /// any code that ranks or shows entries has to tell unused slots apart by itself.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs14Second0 { get { return (int)this["Hs14Second0"]; } set { this["Hs14Second0"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs14Second1 { get { return (int)this["Hs14Second1"]; } set { this["Hs14Second1"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs14Second2 { get { return (int)this["Hs14Second2"]; } set { this["Hs14Second2"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs14Second3 { get { return (int)this["Hs14Second3"]; } set { this["Hs14Second3"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs14Second4 { get { return (int)this["Hs14Second4"]; } set { this["Hs14Second4"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs14Second5 { get { return (int)this["Hs14Second5"]; } set { this["Hs14Second5"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs14Second6 { get { return (int)this["Hs14Second6"]; } set { this["Hs14Second6"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs14Second7 { get { return (int)this["Hs14Second7"]; } set { this["Hs14Second7"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs14Second8 { get { return (int)this["Hs14Second8"]; } set { this["Hs14Second8"] = value; } }
        /// <summary>
        /// The property name ends in the slot digit, so "Hs14Second" + 9 gives the key for this
        /// slot.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs14Second9 { get { return (int)this["Hs14Second9"]; } set { this["Hs14Second9"] = value; } }
        /// <summary>
        /// One mode number per Hs14 slot. It defaults to 0 and is stored as a bare int with no
        /// range check.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs14mode0 { get { return (int)this["Hs14mode0"]; } set { this["Hs14mode0"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs14mode1 { get { return (int)this["Hs14mode1"]; } set { this["Hs14mode1"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs14mode2 { get { return (int)this["Hs14mode2"]; } set { this["Hs14mode2"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs14mode3 { get { return (int)this["Hs14mode3"]; } set { this["Hs14mode3"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs14mode4 { get { return (int)this["Hs14mode4"]; } set { this["Hs14mode4"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs14mode5 { get { return (int)this["Hs14mode5"]; } set { this["Hs14mode5"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs14mode6 { get { return (int)this["Hs14mode6"]; } set { this["Hs14mode6"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs14mode7 { get { return (int)this["Hs14mode7"]; } set { this["Hs14mode7"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs14mode8 { get { return (int)this["Hs14mode8"]; } set { this["Hs14mode8"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs14mode9 { get { return (int)this["Hs14mode9"]; } set { this["Hs14mode9"] = value; } }
        /// <summary>
        /// One date per Hs14 slot. If nothing is stored, the attribute text is parsed into a
        /// DateTime, so every unused slot reads back the same fixed default date. Because DateTime
        /// is a value type, a slot can never read as null.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("2000-01-01")]
        public DateTime Hs14Date0 { get { return (DateTime)this["Hs14Date0"]; } set { this["Hs14Date0"] = value; } }
        [UserScopedSetting, DefaultSettingValue("2000-01-01")]
        public DateTime Hs14Date1 { get { return (DateTime)this["Hs14Date1"]; } set { this["Hs14Date1"] = value; } }
        [UserScopedSetting, DefaultSettingValue("2000-01-01")]
        public DateTime Hs14Date2 { get { return (DateTime)this["Hs14Date2"]; } set { this["Hs14Date2"] = value; } }
        [UserScopedSetting, DefaultSettingValue("2000-01-01")]
        public DateTime Hs14Date3 { get { return (DateTime)this["Hs14Date3"]; } set { this["Hs14Date3"] = value; } }
        [UserScopedSetting, DefaultSettingValue("2000-01-01")]
        public DateTime Hs14Date4 { get { return (DateTime)this["Hs14Date4"]; } set { this["Hs14Date4"] = value; } }
        [UserScopedSetting, DefaultSettingValue("2000-01-01")]
        public DateTime Hs14Date5 { get { return (DateTime)this["Hs14Date5"]; } set { this["Hs14Date5"] = value; } }
        [UserScopedSetting, DefaultSettingValue("2000-01-01")]
        public DateTime Hs14Date6 { get { return (DateTime)this["Hs14Date6"]; } set { this["Hs14Date6"] = value; } }
        [UserScopedSetting, DefaultSettingValue("2000-01-01")]
        public DateTime Hs14Date7 { get { return (DateTime)this["Hs14Date7"]; } set { this["Hs14Date7"] = value; } }
        [UserScopedSetting, DefaultSettingValue("2000-01-01")]
        public DateTime Hs14Date8 { get { return (DateTime)this["Hs14Date8"]; } set { this["Hs14Date8"] = value; } }
        /// <summary>
        /// This is the last field of the Hs14 table. The Hs18 table that follows uses its own forty
        /// keys and shares no storage with Hs14.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("2000-01-01")]
        public DateTime Hs14Date9 { get { return (DateTime)this["Hs14Date9"]; } set { this["Hs14Date9"] = value; } }
        /// <summary>
        /// The Hs18 table repeats the Hs14 layout field for field. Every key is the table prefix,
        /// then the field name, then a digit. Code can therefore reach any slot through the base
        /// indexer, for example this["Hs18Name" + 4] for Hs18Name4, instead of naming forty
        /// properties one by one.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string Hs18Name0 { get { return (string)this["Hs18Name0"]; } set { this["Hs18Name0"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")]
        public string Hs18Name1 { get { return (string)this["Hs18Name1"]; } set { this["Hs18Name1"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")]
        public string Hs18Name2 { get { return (string)this["Hs18Name2"]; } set { this["Hs18Name2"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")]
        public string Hs18Name3 { get { return (string)this["Hs18Name3"]; } set { this["Hs18Name3"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")]
        public string Hs18Name4 { get { return (string)this["Hs18Name4"]; } set { this["Hs18Name4"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")]
        public string Hs18Name5 { get { return (string)this["Hs18Name5"]; } set { this["Hs18Name5"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")]
        public string Hs18Name6 { get { return (string)this["Hs18Name6"]; } set { this["Hs18Name6"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")]
        public string Hs18Name7 { get { return (string)this["Hs18Name7"]; } set { this["Hs18Name7"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")]
        public string Hs18Name8 { get { return (string)this["Hs18Name8"]; } set { this["Hs18Name8"] = value; } }
        /// <summary>
        /// Renaming any single property in this pattern breaks indexer loops that build keys from
        /// the prefix, the field and the digit.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string Hs18Name9 { get { return (string)this["Hs18Name9"]; } set { this["Hs18Name9"] = value; } }
        /// <summary>
        /// Seconds for each Hs18 slot, starting at 0. Unboxing requires each stored object to be
        /// exactly an Int32.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs18Second0 { get { return (int)this["Hs18Second0"]; } set { this["Hs18Second0"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs18Second1 { get { return (int)this["Hs18Second1"]; } set { this["Hs18Second1"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs18Second2 { get { return (int)this["Hs18Second2"]; } set { this["Hs18Second2"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs18Second3 { get { return (int)this["Hs18Second3"]; } set { this["Hs18Second3"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs18Second4 { get { return (int)this["Hs18Second4"]; } set { this["Hs18Second4"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs18Second5 { get { return (int)this["Hs18Second5"]; } set { this["Hs18Second5"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs18Second6 { get { return (int)this["Hs18Second6"]; } set { this["Hs18Second6"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs18Second7 { get { return (int)this["Hs18Second7"]; } set { this["Hs18Second7"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs18Second8 { get { return (int)this["Hs18Second8"]; } set { this["Hs18Second8"] = value; } }
        /// <summary>
        /// This is the last seconds slot of Hs18, and like the others it defaults to 0.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs18Second9 { get { return (int)this["Hs18Second9"]; } set { this["Hs18Second9"] = value; } }
        /// <summary>
        /// Mode for each Hs18 slot. It defaults to 0 and is kept apart from the gameMode option.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs18mode0 { get { return (int)this["Hs18mode0"]; } set { this["Hs18mode0"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs18mode1 { get { return (int)this["Hs18mode1"]; } set { this["Hs18mode1"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs18mode2 { get { return (int)this["Hs18mode2"]; } set { this["Hs18mode2"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs18mode3 { get { return (int)this["Hs18mode3"]; } set { this["Hs18mode3"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs18mode4 { get { return (int)this["Hs18mode4"]; } set { this["Hs18mode4"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs18mode5 { get { return (int)this["Hs18mode5"]; } set { this["Hs18mode5"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs18mode6 { get { return (int)this["Hs18mode6"]; } set { this["Hs18mode6"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs18mode7 { get { return (int)this["Hs18mode7"]; } set { this["Hs18mode7"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs18mode8 { get { return (int)this["Hs18mode8"]; } set { this["Hs18mode8"] = value; } }
        /// <summary>
        /// This is the last mode slot of the Hs18 table.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs18mode9 { get { return (int)this["Hs18mode9"]; } set { this["Hs18mode9"] = value; } }
        /// <summary>
        /// Dates for each Hs18 slot. Each write goes through the indexer setter, so the base class
        /// raises SettingChanging and then PropertyChanged for every slot field written.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("2000-01-01")]
        public DateTime Hs18Date0 { get { return (DateTime)this["Hs18Date0"]; } set { this["Hs18Date0"] = value; } }
        [UserScopedSetting, DefaultSettingValue("2000-01-01")]
        public DateTime Hs18Date1 { get { return (DateTime)this["Hs18Date1"]; } set { this["Hs18Date1"] = value; } }
        [UserScopedSetting, DefaultSettingValue("2000-01-01")]
        public DateTime Hs18Date2 { get { return (DateTime)this["Hs18Date2"]; } set { this["Hs18Date2"] = value; } }
        [UserScopedSetting, DefaultSettingValue("2000-01-01")]
        public DateTime Hs18Date3 { get { return (DateTime)this["Hs18Date3"]; } set { this["Hs18Date3"] = value; } }
        [UserScopedSetting, DefaultSettingValue("2000-01-01")]
        public DateTime Hs18Date4 { get { return (DateTime)this["Hs18Date4"]; } set { this["Hs18Date4"] = value; } }
        [UserScopedSetting, DefaultSettingValue("2000-01-01")]
        public DateTime Hs18Date5 { get { return (DateTime)this["Hs18Date5"]; } set { this["Hs18Date5"] = value; } }
        [UserScopedSetting, DefaultSettingValue("2000-01-01")]
        public DateTime Hs18Date6 { get { return (DateTime)this["Hs18Date6"]; } set { this["Hs18Date6"] = value; } }
        [UserScopedSetting, DefaultSettingValue("2000-01-01")]
        public DateTime Hs18Date7 { get { return (DateTime)this["Hs18Date7"]; } set { this["Hs18Date7"] = value; } }
        [UserScopedSetting, DefaultSettingValue("2000-01-01")]
        public DateTime Hs18Date8 { get { return (DateTime)this["Hs18Date8"]; } set { this["Hs18Date8"] = value; } }
        /// <summary>
        /// This is the final field of Hs18. Together, the four Hs18 sets make forty properties.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("2000-01-01")]
        public DateTime Hs18Date9 { get { return (DateTime)this["Hs18Date9"]; } set { this["Hs18Date9"] = value; } }
        /// <summary>
        /// The Hs24 table uses the same four-field slot layout. Writes only change memory. If the
        /// process ends before Save() runs, the entry is lost. If Save() runs after the name has
        /// been written but before the seconds, the store keeps a half-written slot.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string Hs24Name0 { get { return (string)this["Hs24Name0"]; } set { this["Hs24Name0"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")]
        public string Hs24Name1 { get { return (string)this["Hs24Name1"]; } set { this["Hs24Name1"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")]
        public string Hs24Name2 { get { return (string)this["Hs24Name2"]; } set { this["Hs24Name2"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")]
        public string Hs24Name3 { get { return (string)this["Hs24Name3"]; } set { this["Hs24Name3"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")]
        public string Hs24Name4 { get { return (string)this["Hs24Name4"]; } set { this["Hs24Name4"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")]
        public string Hs24Name5 { get { return (string)this["Hs24Name5"]; } set { this["Hs24Name5"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")]
        public string Hs24Name6 { get { return (string)this["Hs24Name6"]; } set { this["Hs24Name6"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")]
        public string Hs24Name7 { get { return (string)this["Hs24Name7"]; } set { this["Hs24Name7"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")]
        public string Hs24Name8 { get { return (string)this["Hs24Name8"]; } set { this["Hs24Name8"] = value; } }
        /// <summary>
        /// This is the last name slot of the Hs24 table.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string Hs24Name9 { get { return (string)this["Hs24Name9"]; } set { this["Hs24Name9"] = value; } }
        /// <summary>
        /// Seconds for each Hs24 slot. Like every int field, it starts at 0 and any int is
        /// accepted.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs24Second0 { get { return (int)this["Hs24Second0"]; } set { this["Hs24Second0"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs24Second1 { get { return (int)this["Hs24Second1"]; } set { this["Hs24Second1"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs24Second2 { get { return (int)this["Hs24Second2"]; } set { this["Hs24Second2"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs24Second3 { get { return (int)this["Hs24Second3"]; } set { this["Hs24Second3"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs24Second4 { get { return (int)this["Hs24Second4"]; } set { this["Hs24Second4"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs24Second5 { get { return (int)this["Hs24Second5"]; } set { this["Hs24Second5"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs24Second6 { get { return (int)this["Hs24Second6"]; } set { this["Hs24Second6"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs24Second7 { get { return (int)this["Hs24Second7"]; } set { this["Hs24Second7"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs24Second8 { get { return (int)this["Hs24Second8"]; } set { this["Hs24Second8"] = value; } }
        /// <summary>
        /// This is the last seconds slot of Hs24.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs24Second9 { get { return (int)this["Hs24Second9"]; } set { this["Hs24Second9"] = value; } }
        /// <summary>
        /// Mode for each Hs24 slot, a plain int that defaults to 0.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs24mode0 { get { return (int)this["Hs24mode0"]; } set { this["Hs24mode0"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs24mode1 { get { return (int)this["Hs24mode1"]; } set { this["Hs24mode1"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs24mode2 { get { return (int)this["Hs24mode2"]; } set { this["Hs24mode2"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs24mode3 { get { return (int)this["Hs24mode3"]; } set { this["Hs24mode3"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs24mode4 { get { return (int)this["Hs24mode4"]; } set { this["Hs24mode4"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs24mode5 { get { return (int)this["Hs24mode5"]; } set { this["Hs24mode5"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs24mode6 { get { return (int)this["Hs24mode6"]; } set { this["Hs24mode6"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs24mode7 { get { return (int)this["Hs24mode7"]; } set { this["Hs24mode7"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs24mode8 { get { return (int)this["Hs24mode8"]; } set { this["Hs24mode8"] = value; } }
        /// <summary>
        /// This is the last mode slot of Hs24.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs24mode9 { get { return (int)this["Hs24mode9"]; } set { this["Hs24mode9"] = value; } }
        /// <summary>
        /// Dates for each Hs24 slot. An unused slot reads the parsed default until something is
        /// written to it.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("2000-01-01")]
        public DateTime Hs24Date0 { get { return (DateTime)this["Hs24Date0"]; } set { this["Hs24Date0"] = value; } }
        [UserScopedSetting, DefaultSettingValue("2000-01-01")]
        public DateTime Hs24Date1 { get { return (DateTime)this["Hs24Date1"]; } set { this["Hs24Date1"] = value; } }
        [UserScopedSetting, DefaultSettingValue("2000-01-01")]
        public DateTime Hs24Date2 { get { return (DateTime)this["Hs24Date2"]; } set { this["Hs24Date2"] = value; } }
        [UserScopedSetting, DefaultSettingValue("2000-01-01")]
        public DateTime Hs24Date3 { get { return (DateTime)this["Hs24Date3"]; } set { this["Hs24Date3"] = value; } }
        [UserScopedSetting, DefaultSettingValue("2000-01-01")]
        public DateTime Hs24Date4 { get { return (DateTime)this["Hs24Date4"]; } set { this["Hs24Date4"] = value; } }
        [UserScopedSetting, DefaultSettingValue("2000-01-01")]
        public DateTime Hs24Date5 { get { return (DateTime)this["Hs24Date5"]; } set { this["Hs24Date5"] = value; } }
        [UserScopedSetting, DefaultSettingValue("2000-01-01")]
        public DateTime Hs24Date6 { get { return (DateTime)this["Hs24Date6"]; } set { this["Hs24Date6"] = value; } }
        [UserScopedSetting, DefaultSettingValue("2000-01-01")]
        public DateTime Hs24Date7 { get { return (DateTime)this["Hs24Date7"]; } set { this["Hs24Date7"] = value; } }
        [UserScopedSetting, DefaultSettingValue("2000-01-01")]
        public DateTime Hs24Date8 { get { return (DateTime)this["Hs24Date8"]; } set { this["Hs24Date8"] = value; } }
        /// <summary>
        /// This is the closing field of Hs24.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("2000-01-01")]
        public DateTime Hs24Date9 { get { return (DateTime)this["Hs24Date9"]; } set { this["Hs24Date9"] = value; } }
        /// <summary>
        /// The Hs26 table follows the same layout, with names that start empty. Setting an entry
        /// means writing the same digit on all four of its fields.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string Hs26Name0 { get { return (string)this["Hs26Name0"]; } set { this["Hs26Name0"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")]
        public string Hs26Name1 { get { return (string)this["Hs26Name1"]; } set { this["Hs26Name1"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")]
        public string Hs26Name2 { get { return (string)this["Hs26Name2"]; } set { this["Hs26Name2"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")]
        public string Hs26Name3 { get { return (string)this["Hs26Name3"]; } set { this["Hs26Name3"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")]
        public string Hs26Name4 { get { return (string)this["Hs26Name4"]; } set { this["Hs26Name4"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")]
        public string Hs26Name5 { get { return (string)this["Hs26Name5"]; } set { this["Hs26Name5"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")]
        public string Hs26Name6 { get { return (string)this["Hs26Name6"]; } set { this["Hs26Name6"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")]
        public string Hs26Name7 { get { return (string)this["Hs26Name7"]; } set { this["Hs26Name7"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")]
        public string Hs26Name8 { get { return (string)this["Hs26Name8"]; } set { this["Hs26Name8"] = value; } }
        /// <summary>
        /// This is the tenth and last name slot of Hs26.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string Hs26Name9 { get { return (string)this["Hs26Name9"]; } set { this["Hs26Name9"] = value; } }
        /// <summary>
        /// Seconds for each Hs26 slot, zero until a result is stored.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs26Second0 { get { return (int)this["Hs26Second0"]; } set { this["Hs26Second0"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs26Second1 { get { return (int)this["Hs26Second1"]; } set { this["Hs26Second1"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs26Second2 { get { return (int)this["Hs26Second2"]; } set { this["Hs26Second2"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs26Second3 { get { return (int)this["Hs26Second3"]; } set { this["Hs26Second3"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs26Second4 { get { return (int)this["Hs26Second4"]; } set { this["Hs26Second4"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs26Second5 { get { return (int)this["Hs26Second5"]; } set { this["Hs26Second5"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs26Second6 { get { return (int)this["Hs26Second6"]; } set { this["Hs26Second6"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs26Second7 { get { return (int)this["Hs26Second7"]; } set { this["Hs26Second7"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs26Second8 { get { return (int)this["Hs26Second8"]; } set { this["Hs26Second8"] = value; } }
        /// <summary>
        /// This is the last seconds slot of Hs26.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs26Second9 { get { return (int)this["Hs26Second9"]; } set { this["Hs26Second9"] = value; } }
        /// <summary>
        /// Mode for each Hs26 slot. It defaults to 0 and is not checked against any range.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs26mode0 { get { return (int)this["Hs26mode0"]; } set { this["Hs26mode0"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs26mode1 { get { return (int)this["Hs26mode1"]; } set { this["Hs26mode1"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs26mode2 { get { return (int)this["Hs26mode2"]; } set { this["Hs26mode2"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs26mode3 { get { return (int)this["Hs26mode3"]; } set { this["Hs26mode3"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs26mode4 { get { return (int)this["Hs26mode4"]; } set { this["Hs26mode4"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs26mode5 { get { return (int)this["Hs26mode5"]; } set { this["Hs26mode5"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs26mode6 { get { return (int)this["Hs26mode6"]; } set { this["Hs26mode6"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs26mode7 { get { return (int)this["Hs26mode7"]; } set { this["Hs26mode7"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs26mode8 { get { return (int)this["Hs26mode8"]; } set { this["Hs26mode8"] = value; } }
        /// <summary>
        /// This is the last mode slot of Hs26.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs26mode9 { get { return (int)this["Hs26mode9"]; } set { this["Hs26mode9"] = value; } }
        /// <summary>
        /// Dates for each Hs26 slot, read through an unboxing cast to DateTime.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("2000-01-01")]
        public DateTime Hs26Date0 { get { return (DateTime)this["Hs26Date0"]; } set { this["Hs26Date0"] = value; } }
        [UserScopedSetting, DefaultSettingValue("2000-01-01")]
        public DateTime Hs26Date1 { get { return (DateTime)this["Hs26Date1"]; } set { this["Hs26Date1"] = value; } }
        [UserScopedSetting, DefaultSettingValue("2000-01-01")]
        public DateTime Hs26Date2 { get { return (DateTime)this["Hs26Date2"]; } set { this["Hs26Date2"] = value; } }
        [UserScopedSetting, DefaultSettingValue("2000-01-01")]
        public DateTime Hs26Date3 { get { return (DateTime)this["Hs26Date3"]; } set { this["Hs26Date3"] = value; } }
        [UserScopedSetting, DefaultSettingValue("2000-01-01")]
        public DateTime Hs26Date4 { get { return (DateTime)this["Hs26Date4"]; } set { this["Hs26Date4"] = value; } }
        [UserScopedSetting, DefaultSettingValue("2000-01-01")]
        public DateTime Hs26Date5 { get { return (DateTime)this["Hs26Date5"]; } set { this["Hs26Date5"] = value; } }
        [UserScopedSetting, DefaultSettingValue("2000-01-01")]
        public DateTime Hs26Date6 { get { return (DateTime)this["Hs26Date6"]; } set { this["Hs26Date6"] = value; } }
        [UserScopedSetting, DefaultSettingValue("2000-01-01")]
        public DateTime Hs26Date7 { get { return (DateTime)this["Hs26Date7"]; } set { this["Hs26Date7"] = value; } }
        [UserScopedSetting, DefaultSettingValue("2000-01-01")]
        public DateTime Hs26Date8 { get { return (DateTime)this["Hs26Date8"]; } set { this["Hs26Date8"] = value; } }
        /// <summary>
        /// This is the final field of the Hs26 table.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("2000-01-01")]
        public DateTime Hs26Date9 { get { return (DateTime)this["Hs26Date9"]; } set { this["Hs26Date9"] = value; } }
        /// <summary>
        /// The Hs30 table is the fifth and last one, with the same ten-slot, four-field layout. Its
        /// keys all begin with Hs30, so a loop over the five prefixes Hs14, Hs18, Hs24, Hs26 and
        /// Hs30 covers every table.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string Hs30Name0 { get { return (string)this["Hs30Name0"]; } set { this["Hs30Name0"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")]
        public string Hs30Name1 { get { return (string)this["Hs30Name1"]; } set { this["Hs30Name1"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")]
        public string Hs30Name2 { get { return (string)this["Hs30Name2"]; } set { this["Hs30Name2"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")]
        public string Hs30Name3 { get { return (string)this["Hs30Name3"]; } set { this["Hs30Name3"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")]
        public string Hs30Name4 { get { return (string)this["Hs30Name4"]; } set { this["Hs30Name4"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")]
        public string Hs30Name5 { get { return (string)this["Hs30Name5"]; } set { this["Hs30Name5"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")]
        public string Hs30Name6 { get { return (string)this["Hs30Name6"]; } set { this["Hs30Name6"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")]
        public string Hs30Name7 { get { return (string)this["Hs30Name7"]; } set { this["Hs30Name7"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")]
        public string Hs30Name8 { get { return (string)this["Hs30Name8"]; } set { this["Hs30Name8"] = value; } }
        /// <summary>
        /// This is the last name slot of Hs30.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string Hs30Name9 { get { return (string)this["Hs30Name9"]; } set { this["Hs30Name9"] = value; } }
        /// <summary>
        /// Seconds for each Hs30 slot, starting at 0.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs30Second0 { get { return (int)this["Hs30Second0"]; } set { this["Hs30Second0"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs30Second1 { get { return (int)this["Hs30Second1"]; } set { this["Hs30Second1"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs30Second2 { get { return (int)this["Hs30Second2"]; } set { this["Hs30Second2"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs30Second3 { get { return (int)this["Hs30Second3"]; } set { this["Hs30Second3"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs30Second4 { get { return (int)this["Hs30Second4"]; } set { this["Hs30Second4"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs30Second5 { get { return (int)this["Hs30Second5"]; } set { this["Hs30Second5"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs30Second6 { get { return (int)this["Hs30Second6"]; } set { this["Hs30Second6"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs30Second7 { get { return (int)this["Hs30Second7"]; } set { this["Hs30Second7"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs30Second8 { get { return (int)this["Hs30Second8"]; } set { this["Hs30Second8"] = value; } }
        /// <summary>
        /// This is the last seconds slot of Hs30.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs30Second9 { get { return (int)this["Hs30Second9"]; } set { this["Hs30Second9"] = value; } }
        /// <summary>
        /// Mode for each Hs30 slot, stored as a bare int that defaults to 0.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs30mode0 { get { return (int)this["Hs30mode0"]; } set { this["Hs30mode0"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs30mode1 { get { return (int)this["Hs30mode1"]; } set { this["Hs30mode1"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs30mode2 { get { return (int)this["Hs30mode2"]; } set { this["Hs30mode2"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs30mode3 { get { return (int)this["Hs30mode3"]; } set { this["Hs30mode3"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs30mode4 { get { return (int)this["Hs30mode4"]; } set { this["Hs30mode4"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs30mode5 { get { return (int)this["Hs30mode5"]; } set { this["Hs30mode5"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs30mode6 { get { return (int)this["Hs30mode6"]; } set { this["Hs30mode6"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs30mode7 { get { return (int)this["Hs30mode7"]; } set { this["Hs30mode7"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs30mode8 { get { return (int)this["Hs30mode8"]; } set { this["Hs30mode8"] = value; } }
        /// <summary>
        /// This is the last mode slot of Hs30.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Hs30mode9 { get { return (int)this["Hs30mode9"]; } set { this["Hs30mode9"] = value; } }
        /// <summary>
        /// Dates for each Hs30 slot, parsed from the attribute text when nothing is stored.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("2000-01-01")]
        public DateTime Hs30Date0 { get { return (DateTime)this["Hs30Date0"]; } set { this["Hs30Date0"] = value; } }
        [UserScopedSetting, DefaultSettingValue("2000-01-01")]
        public DateTime Hs30Date1 { get { return (DateTime)this["Hs30Date1"]; } set { this["Hs30Date1"] = value; } }
        [UserScopedSetting, DefaultSettingValue("2000-01-01")]
        public DateTime Hs30Date2 { get { return (DateTime)this["Hs30Date2"]; } set { this["Hs30Date2"] = value; } }
        [UserScopedSetting, DefaultSettingValue("2000-01-01")]
        public DateTime Hs30Date3 { get { return (DateTime)this["Hs30Date3"]; } set { this["Hs30Date3"] = value; } }
        [UserScopedSetting, DefaultSettingValue("2000-01-01")]
        public DateTime Hs30Date4 { get { return (DateTime)this["Hs30Date4"]; } set { this["Hs30Date4"] = value; } }
        [UserScopedSetting, DefaultSettingValue("2000-01-01")]
        public DateTime Hs30Date5 { get { return (DateTime)this["Hs30Date5"]; } set { this["Hs30Date5"] = value; } }
        [UserScopedSetting, DefaultSettingValue("2000-01-01")]
        public DateTime Hs30Date6 { get { return (DateTime)this["Hs30Date6"]; } set { this["Hs30Date6"] = value; } }
        [UserScopedSetting, DefaultSettingValue("2000-01-01")]
        public DateTime Hs30Date7 { get { return (DateTime)this["Hs30Date7"]; } set { this["Hs30Date7"] = value; } }
        [UserScopedSetting, DefaultSettingValue("2000-01-01")]
        public DateTime Hs30Date8 { get { return (DateTime)this["Hs30Date8"]; } set { this["Hs30Date8"] = value; } }
        /// <summary>
        /// This is the last property of the class. Nothing here is written to disk until Save() is
        /// called on the shared instance.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("2000-01-01")]
        public DateTime Hs30Date9 { get { return (DateTime)this["Hs30Date9"]; } set { this["Hs30Date9"] = value; } }
    }
}
