/*
 * Builds display lists and supporting helpers for a motion-control settings UI. Each
 * MyTypeConverter subclass fills the inherited items dictionary when it is constructed. Converters
 * over Item's string arrays key each text by its array position; converters over Item's enums key
 * each name by its numeric value. The remaining types are a bounded concurrent queue, a
 * serialization-based deep copy, hex and decimal conversion delegates, an INI file wrapper and an
 * XML-backed platform list loaded once into a static instance. The file also holds reflection
 * switches for property attributes and static holders for the selected axis and axis mask, which
 * raise events on change except while AppState.IsLoading is set.
 */
namespace ElvaVia
{
    using System;
    using System.Linq;
    using System.Collections.Generic;
    using System.Collections.Concurrent;
    using System.IO;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.Text;
    using System.Windows.Forms;
    using System.Xml;
    using System.Xml.Serialization;
    using ElvaVia.WinAPI;
    using System.Reflection;

    /// <summary>
    /// Keys are zero-based positions in Item.pelSignal, so a stored integer is an array index:
    /// reordering or inserting into that array changes which text an existing value shows.
    /// </summary>
    public class PelSigTypeConverter : MyTypeConverter
    {
        public PelSigTypeConverter() : base()
        {
            // Select with an index gives each string a unique key, so repeated strings in the
            // array are kept and never cause a duplicate-key error.
            items = Item.pelSignal.ToList()
                .Select((s, i) => new { s, i })
                .ToDictionary(x => x.i, x => x.s);
        }

    }

    public class EcatSyncTypeConverter : MyTypeConverter
    {
        public EcatSyncTypeConverter() : base()
        {
            // Same position-to-text mapping as PelSigTypeConverter, over Item.syncType_E.
            items = Item.syncType_E.ToList()
                .Select((s, i) => new { s, i })
                .ToDictionary(x => x.i, x => x.s);
        }
    }

    public class PulseSyncTypeConverter : MyTypeConverter
    {
        public PulseSyncTypeConverter() : base()
        {
            items = Item.syncType_P.ToList()
                .Select((s, i) => new { s, i })
                .ToDictionary(x => x.i, x => x.s);
        }
    }

    public class EcatSyncMethodConverter : MyTypeConverter
    {
        public EcatSyncMethodConverter() : base()
        {
            items = Item.syncMethod_E.ToList()
                .Select((s, i) => new { s, i })
                .ToDictionary(x => x.i, x => x.s);
        }
    }

    public class PulseSyncMethodConverter : MyTypeConverter
    {
        public PulseSyncMethodConverter() : base()
        {
            items = Item.syncMethod_P.ToList()
                .Select((s, i) => new { s, i })
                .ToDictionary(x => x.i, x => x.s);
        }
    }

    /// <summary>
    /// Enum-based converters key each entry by the member's numeric value, not by its order, so
    /// gaps in the values stay gaps in the keys.
    /// </summary>
    public class ExtStopOffsetModeConverter : MyTypeConverter
    {
        public ExtStopOffsetModeConverter() : base()
        {
            // Enum.GetValues returns one entry per member, so two members sharing a value would
            // give ToDictionary a duplicate key and make this constructor throw ArgumentException.
            items = Enum.GetValues(typeof(Item.ExtStopOffsetMode))
                        .Cast<Item.ExtStopOffsetMode>()
                        .ToDictionary(t => (int)t, t => t.ToString());
        }
    }

    public class ExtStopOffsetTypeConverter : MyTypeConverter
    {
        public ExtStopOffsetTypeConverter() : base()
        {
            items = Enum.GetValues(typeof(Item.ExtStopOffsetType))
                        .Cast<Item.ExtStopOffsetType>()
                        .ToDictionary(t => (int)t, t => t.ToString());
        }
    }

    public class ExtStopSourceTypeConverter : MyTypeConverter
    {
        public ExtStopSourceTypeConverter() : base()
        {
            items = Enum.GetValues(typeof(Item.ExtStopSource))
                        .Cast<Item.ExtStopSource>()
                        .ToDictionary(t => (int)t, t => t.ToString());
        }
    }

    public class EdgeConverter : MyTypeConverter
    {
        public EdgeConverter() : base()
        {
            items = Enum.GetValues(typeof(Item.Edge))
                        .Cast<Item.Edge>()
                        .ToDictionary(t => (int)t, t => t.ToString());
        }
    }

    public class StopModeConverter : MyTypeConverter
    {
        public StopModeConverter() : base()
        {
            items = Enum.GetValues(typeof(Item.StopMode))
                        .Cast<Item.StopMode>()
                        .ToDictionary(t => (int)t, t => t.ToString());
        }
    }

    public class RingDirConverter : MyTypeConverter
    {
        public RingDirConverter() : base()
        {
            items = Enum.GetValues(typeof(Item.RingCounterDirection))
                        .Cast<Item.RingCounterDirection>()
                        .ToDictionary(t => (int)t, t => t.ToString());
        }
    }

    public class SdOffsetTypeConverter : MyTypeConverter
    {
        public SdOffsetTypeConverter() : base()
        {
            items = Enum.GetValues(typeof(Item.SdOffsetType))
                        .Cast<Item.SdOffsetType>()
                        .ToDictionary(t => (int)t, t => t.ToString());
        }
    }

    public class DirectionConverter : MyTypeConverter
    {
        public DirectionConverter() : base()
        {
            items = Enum.GetValues(typeof(Item.Direction))
                        .Cast<Item.Direction>()
                        .ToDictionary(t => (int)t, t => t.ToString());
        }
    }

    public class AxisIndexConverter : MyTypeConverter
    {
        public AxisIndexConverter():base()
        {
            // Item.axisIndex position 0 becomes key 0, so the selected key lines up with the
            // array's first entry rather than with any axis ID.
            items = Item.axisIndex.ToList()
                .Select((s, i) => new { s, i})
                .ToDictionary(x => x.i, x => x.s);
        }
    }

    public class LTC2SourceConverter : MyTypeConverter
    {
        public LTC2SourceConverter() : base()
        {
            items = Item.LTC2Source.ToList()
                .Select((s, i) => new {s, i })
                .ToDictionary(x => x.i, x => x.s);
        }
    }

    public class StaTriggerConverter : MyTypeConverter
    {
        public StaTriggerConverter():base()
        {
            items = Enum.GetValues(typeof(Item.StaTrg))
                        .Cast<Item.StaTrg>()
                        .ToDictionary(t => (int)t, t => t.ToString());
        }
    }

    public class StpModeConverter : MyTypeConverter
    {
        public StpModeConverter() : base()
        {
            items = Enum.GetValues(typeof(Item.StpMode))
                        .Cast<Item.StpMode>()
                        .ToDictionary(t => (int)t, t => t.ToString());
        }
    }

    public class CmpSourceConverter : MyTypeConverter
    {
        public CmpSourceConverter() : base()
        {
            items = Enum.GetValues(typeof(Item.CmpSource))
                        .Cast<Item.CmpSource>()
                        .ToDictionary(t => (int)t, t => t.ToString());
        }
    }

    public class ClearSignalConverter : MyTypeConverter
    {
        public ClearSignalConverter() : base()
        {
            items = Enum.GetValues(typeof(Item.ClrSigType))
                        .Cast<Item.ClrSigType>()
                        .ToDictionary(t => (int)t, t => t.ToString());
        }
    }

    /// <summary>
    /// Same value-keyed mapping as the other enum converters, over Item.PulseControlMode.
    /// </summary>
    public class PulseControlModeConverter : MyTypeConverter
    {
        public PulseControlModeConverter() : base()
        {
            items = Enum.GetValues(typeof(Item.PulseControlMode))
                        .Cast<Item.PulseControlMode>()
                        .ToDictionary(t => (int)t, t => t.ToString());
        }
    }

    public class OutputModeConverter : MyTypeConverter
    {
        public OutputModeConverter() : base()
        {
            items = Item.outputMode.ToList()
                .Select((s, i) => new { s, i })
                .ToDictionary(x => x.i, x => x.s);
        }
    }

    public class InputModeConverter : MyTypeConverter
    {
        public InputModeConverter() : base()
        {
            items = Item.inputMode.ToList()
                .Select((s, i) => new { s, i })
                .ToDictionary(x => x.i, x => x.s);
        }
    }

    public class SpeedModeConverter : MyTypeConverter
    {
        public SpeedModeConverter() : base()
        {
            items = Enum.GetValues(typeof(Item.SpeedMode))
                        .Cast<Item.SpeedMode>()
                        .ToDictionary(t => (int)t, t => t.ToString());
        }
    }

    /// <summary>
    /// Concurrent queue that keeps at most QueueSize items by discarding the oldest after each add
    /// through this class.
    /// </summary>
    public class MyQueue<T> : ConcurrentQueue<T>
    {
        /// <summary>
        /// The limit can be changed later through QueueSize. It only takes effect on the next
        /// Enqueue; items already over a new, lower limit stay until then.
        /// </summary>
        public MyQueue(int queueSize)
        {
            QueueSize = queueSize;
        }
        public int QueueSize { get; set; }

        private readonly object lockObject = new object();
        /// <summary>
        /// This method hides the base Enqueue rather than overriding it, so a call through a
        /// ConcurrentQueue&lt;T&gt; reference adds without trimming.
        /// </summary>
        public void Enqueue(T obj)
        {
            // Add the object to the queue.
            base.Enqueue(obj);

            // The add happens before the lock, so Count can briefly exceed QueueSize. The lock
            // makes concurrent trims run one at a time, so each caller sees the count left by the
            // previous one before removing more.
            lock (lockObject)
            {
                // Dequeue while the count exceeds the max.
                T overflow;
                // Example: with QueueSize 3 and three items held, adding a fourth makes Count 4,
                // so one TryDequeue drops the oldest. With QueueSize 0 every add is drained at
                // once. TryDequeue failing ends the loop if another consumer emptied the queue
                // first.
                while (Count > QueueSize && TryDequeue(out overflow))
                { }
            }
        }

    }

    /// <summary>
    /// Deep copy by round-tripping the object through binary serialization in memory, so the result
    /// shares no references with the source.
    /// </summary>
    public static class ObjectCopier
    {
        /// <summary>
        /// Perform a deep Copy of the object.
        /// </summary>
        /// <typeparam name="T">The type of object being copied.</typeparam>
        /// <param name="source">The object instance to copy.</param>
        /// <returns>The copied object.</returns>
        public static T Clone<T>(T source)
        {
            // Only the static type T is checked, before the null test, so a null argument of a
            // non-serializable T still throws. Objects reachable from source are not checked here;
            // the formatter rejects them during Serialize.
            if (!typeof(T).IsSerializable)
            {
                throw new ArgumentException("The type must be serializable.", "source");
            }

            // Don't serialize a null object, simply return the default for that object
            if (ReferenceEquals(source, null))
            {
                return default(T);
            }

            IFormatter formatter = new BinaryFormatter();
            Stream stream = new MemoryStream();
            using (stream)
            {
                formatter.Serialize(stream, source);
                // Serialize leaves the stream positioned at its end; without rewinding,
                // Deserialize would start reading past the written data and fail.
                stream.Seek(0, SeekOrigin.Begin);
                return (T)formatter.Deserialize(stream);
            }
        }
    }


    class Function
    {
    }

    /// <summary>
    /// Static delegates for string and number conversions and small installation checks, used by
    /// calling the field like a method.
    /// </summary>
    public class Func
    {
        // Check Installed Product
        public static Func<System.Management.ManagementObject, bool> isInstalled = delegate (System.Management.ManagementObject queryObj)
        {
            // The match is an ordinal, case-sensitive substring test. A missing Description value
            // makes ToString throw.
            return queryObj["Description"].ToString().Contains("WELREDEX");
        };

        public static Func<string, string> fileVersionInfo = delegate (string filePath)
        {
            // GetVersionInfo throws FileNotFoundException for a missing file, and FileVersion is
            // null when the file has no version resource.
            return FileVersionInfo.GetVersionInfo(filePath).FileVersion;
        };

        public static Func<string, string> HexTextToHex = delegate (string x)
        {
            // Every "0x" in the text is removed, not only a leading one, and an uppercase "0X" is
            // left alone.
            return x.Replace("0x", "");
        };

        // Hex to Hex
        public static Func<string, int> HexToHexInt = delegate (string x)
        {
            // The prefix must be stripped because NumberStyles.HexNumber accepts only hex digits.
            // Eight-digit input maps onto the full 32 bits, so "0xFFFFFFFF" yields -1 rather than
            // throwing.
            return int.Parse(x.Replace("0x", ""), NumberStyles.HexNumber);
        };

        // Hex to Decimal
        public static Func<string, sbyte> HexToDecInt8 = delegate (string x)
        {
            // Convert.ToInt64 with base 16 accepts an optional 0x prefix. The cast keeps only the
            // low 8 bits in an unchecked context: "FF" gives 255 and then -1, and "1FF" also gives
            // -1.
            return (sbyte)Convert.ToInt64(x, 16);
        };
        public static Func<string, short> HexToDecInt16 = delegate (string x)
        {
            return (short)Convert.ToInt64(x, 16);
        };
        public static Func<string, int> HexToDecInt32 = delegate (string x)
        {
            return (int)Convert.ToInt64(x, 16);
        };
        public static Func<string, byte> HexToDecUInt8 = delegate (string x)
        {
            return (byte)Convert.ToInt64(x, 16);
        };
        public static Func<string, ushort> HexToDecUInt16 = delegate (string x)
        {
            // "FFFF" parses to 65535 and fits; wider input keeps only the low 16 bits after the
            // cast.
            return (ushort)Convert.ToUInt64(x, 16);
        };
        public static Func<string, uint> HexToDecUInt32 = delegate (string x)
        {
            return (uint)Convert.ToUInt64(x, 16);
        };

        // Decimal to Hex
        public static Func<string, int> DecToHexInt = delegate (string x)
        {
            // The text is read as hexadecimal, so "10" yields 16.
            return int.Parse(x, NumberStyles.HexNumber);
        };


        public static Func<int, int> HexIntToDecInt = delegate (int x)
        {
            // The decimal digits of x are re-read as hex digits: 10 becomes "10" and returns 16.
            return Convert.ToInt32(x.ToString(), 16);
        };
        public static Func<int, string> DecIntToHex = delegate (int x)
        {
            // Pads to at least four uppercase digits and never truncates: 255 gives "00FF",
            // 0x12345 gives "12345", and -1 gives "FFFFFFFF".
            return x.ToString("X4");
        };

        public static Func<uint, ulong> HexUIntToDecUInt = delegate (uint x)
        {
            // The result is ulong because re-reading a ten-digit decimal such as 4294967295 as hex
            // exceeds uint.
            return Convert.ToUInt64(x.ToString(), 16);
        };

        // Calculate byte size to save to memory
        public static Func<int, ushort> GetByteSize = delegate (int size)
        {
            // Converts a bit count to whole bytes, rounding up. For 13, 13 >> 3 is 1 and 13 & 7 is
            // 5, so one more byte gives 2; for 16 the remainder is 0, giving 2. Results above
            // 65535 wrap in the ushort cast.
            return (ushort)((size >> 3) + ((size & 0x07) == 0x00 ? 0x00 : 0x01));
        };

    }


    /// <summary>
    /// Reads and writes one INI file through the Win32 profile functions, passing the stored path
    /// on every call.
    /// </summary>
    public class Ini
    {
        private string iniPath;

        public Ini(string path)
        {
            iniPath = path;
        }

        /// <summary>
        /// 설정될 값을 가져옵니다
        /// </summary>
        /// <param name="Section">섹션</param>
        /// <param name="Key">키</param>
        public string GetIniValue(string Section, string Key)
        {
            StringBuilder temp = new StringBuilder(255);
            // The return count is ignored. Values longer than 254 characters come back truncated,
            // and a missing key or section yields the empty default.
            int i = SafeNativeMethods.GetPrivateProfileString(Section, Key, "", temp, 255, iniPath);
            return temp.ToString();
        }

        public string[] GetIniValueMulti(string Section)
        {
            char[] chars = new char[1024];
            // The buffer receives key=value entries, each ending in a null character. The unused
            // remainder of the 1024-character array is also zero, so the split returns the entries
            // followed by many empty strings that callers must skip. A section larger than the
            // buffer is cut off.
            int i = SafeNativeMethods.GetPrivateProfileSection(Section, chars, 1024, iniPath);
            string valueString = new string(chars);
            return valueString.Split('\0');

        }

        /// <summary>
        /// INI 파일에 값을 설정합니다.
        /// </summary>
        /// <param name="Section">섹션</param>
        /// <param name="Key">키</param>
        /// <param name="Value">설정될 값</param>
        public void SetIniValue(string Section, string Key, string Value)
        {
            // Under the Win32 profile API a null Value deletes the key, and the file and section
            // are created if absent.
            SafeNativeMethods.WritePrivateProfileString(Section, Key, Value, iniPath);
        }
    }

    [XmlRoot("PlatformInfo")]
    public class PlatformInfo
    {
        [XmlElement("Platforms")]
        public Platforms Platforms { get; set; }

        /// <summary>
        /// Not filled by deserialization; the t getter builds it from Platforms.List after loading.
        /// </summary>
        [XmlIgnore]
        public Dictionary<DevType, Platform> dicPlatform = new Dictionary<DevType, Platform>();

        private static PlatformInfo instance;
        /// <summary>
        /// Loads on first access and caches the result. If Load returns null, the field stays null,
        /// so every later access tries again and may show the error box again.
        /// </summary>
        public static PlatformInfo t
        {
            get {
                if (instance == null)
                {
                    instance = Load();
                    // Dictionary.Add throws for two platforms with the same Type, for example two
                    // names that fail to parse and both get the default DevType. Since instance is
                    // already assigned, later accesses return it with a partly filled dicPlatform.
                    // A missing Platforms element makes this line throw.
                    if (instance != null) instance.Platforms.List.ForEach(x => instance.dicPlatform.Add(x.Type, x));

                }
                return instance;
            }
        }

        /// <summary>
        /// Returns null when the file is absent or when reading or parsing fails; failures are
        /// reported in a message box, not thrown.
        /// </summary>
        private static PlatformInfo Load()
        {
            Debug.WriteLine("Load Start");
            try
            {
                string filePath = string.Format("{0}\\Data\\PlatformInfo.xml", Application.StartupPath);
                if (!File.Exists(filePath)) return null;
                using (StreamReader sr = new StreamReader(filePath))
                {
                    XmlSerializer deserializer = new XmlSerializer(typeof(PlatformInfo));
                    PlatformInfo retValue = (PlatformInfo)deserializer.Deserialize(sr);
                    return retValue;
                }
            }
            catch (Exception ex)
            {
                // The message box blocks the calling thread, typically the UI thread, until the
                // user dismisses it.
                MessageBox.Show(ex.ToString(), "PlatformInfo Load");
                return null;
            }
            finally
            {
                Debug.WriteLine("Load End");
            }
        }

        public void Save()
        {
            // Save writes to the file that Load reads from, and does nothing if that file
            // does not already exist.
            string filePath = string.Format("{0}\\Data\\PlatformInfo.xml", Application.StartupPath);
            if (!File.Exists(filePath)) return;
            // The writer truncates and rewrites the whole file; members marked XmlIgnore, such as
            // dicPlatform, are not written.
            using (StreamWriter sr = new StreamWriter(filePath))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(PlatformInfo));
                serializer.Serialize(sr, this);
            }
        }
    }

    public class Platforms
    {
        /// <summary>
        /// Without a wrapper element each Platform element sits directly inside the Platforms
        /// element.
        /// </summary>
        [XmlElement("Platform")]
        public List<Platform> List { get; set; }
    }

    [XmlRoot("Platforms")]
    public class Platform
    {
        [XmlIgnore]
        private string name;

        [XmlAttribute]
        public string Name {
            get => name;
            // Setting Name, including during XML deserialization, also sets Type. Type is a field
            // because a property cannot be passed as an out argument.
            set {
                name = value;
                // The parse is case-sensitive and also accepts numeric text, so "3" gives value 3
                // even when no member has it. On failure Type becomes the default DevType value.
                Enum.TryParse(name, out Type);
            }
        }
        [XmlAttribute]
        public string DLL { get; set; }

        [XmlElement("Drivers")]
        public Drivers Drivers { get; set; }

        [XmlIgnore]
        public DevType Type;

        /// <summary>
        /// These members are neither read from nor written to the XML, so they start at their
        /// defaults after every load.
        /// </summary>
        [XmlIgnore]
        public string Driver { get; set; }

        [XmlIgnore]
        public bool IsInstalled { get; set; }

        [XmlIgnore]
        public bool IsDriverInstalled { get; set; }
    }

    public class Drivers
    {
        /// <summary>
        /// Each Driver element's text becomes one string in the list.
        /// </summary>
        [XmlElement("Driver")]
        public List<string> Driver { get; set; }
    }

    public static class PropertyControl
    {
        /// <summary>
        /// Flips the private flag inside the ReadOnlyAttribute instance that TypeDescriptor holds
        /// for the type. The change therefore reaches every object of obj's runtime type, not only
        /// obj.
        /// </summary>
        public static void IsReadOnly(object obj, string prop, bool isReadOnly)
        {
            PropertyDescriptor descriptor = TypeDescriptor.GetProperties(obj.GetType())[prop];
            // An unknown property name returns without change.
            if (descriptor == null) return;

            ReadOnlyAttribute attrib = (ReadOnlyAttribute)descriptor.Attributes[typeof(ReadOnlyAttribute)];
            // A property without its own attribute is given the shared ReadOnlyAttribute.Default.
            // Changing that shared instance would affect every such property, so those properties
            // are left alone.
            if (attrib == null || ReferenceEquals(attrib, ReadOnlyAttribute.Default)) return;

            // A missing private field makes this method silently do nothing.
            FieldInfo isReadOnlyField = attrib.GetType().GetField("isReadOnly", BindingFlags.NonPublic | BindingFlags.Instance);
            if (isReadOnlyField != null) isReadOnlyField.SetValue(attrib, isReadOnly);
        }

        /// <summary>
        /// It does nothing for a property without its own BrowsableAttribute. Unlike IsReadOnly,
        /// a missing private field throws.
        /// </summary>
        public static void IsVisible(object obj, string prop, bool isVisible)
        {
            PropertyDescriptor descriptor = TypeDescriptor.GetProperties(obj.GetType())[prop];
            if (descriptor == null) return;

            BrowsableAttribute attrib = (BrowsableAttribute)descriptor.Attributes[typeof(BrowsableAttribute)];
            if (ReferenceEquals(attrib, BrowsableAttribute.Default)) return;

            FieldInfo[] fields = attrib.GetType().GetFields();

            FieldInfo myIsVisible = attrib.GetType().GetField("browsable", BindingFlags.NonPublic | BindingFlags.Instance);
            myIsVisible.SetValue(attrib, isVisible);
        }
    }

    /// <summary>
    /// Holds the selected axis and raises static events when it or its speed settings change.
    /// </summary>
    public static class Axes
    {
        public delegate void AxisSpeedChangeHandler(object sender, SxSpeedChangeEventArgs e);
        public static event AxisSpeedChangeHandler AxisSpeedChangeEvent;
        public delegate void AxisHomeSpeedChangeHandler(object sender, SxSpeedChangeEventArgs e);
        public static event AxisHomeSpeedChangeHandler AxisHomeSpeedChangeEvent;

        private static Info_Axis currentAxis; //. 바인딩 위해서
        public static Info_Axis Axis_prv;

        public static event EventHandler axisIndexChangeEvent = null;

        /// <summary>
        /// Not assigned in this class; until something sets it, Axis returns null in the no-axis
        /// cases.
        /// </summary>
        public static Info_Axis emptyAxis;
        public static Info_Axis Axis
        {
            get {
                // The checks run in this order so that HasMotion and AxisCount are read only once
                // a device exists.
                if (ZalmeRex.Device == null) return emptyAxis;
                else if (!ZalmeRex.Device.HasMotion) return emptyAxis;
                else if (ZalmeRex.Motion.AxisCount == 0) return emptyAxis;
                else return currentAxis;
            }

            set {
                // The previous axis is recorded before the change even when the assignment falls
                // back to emptyAxis, and it stores the raw field rather than the getter's result.
                Axis_prv = currentAxis;

                if (ZalmeRex.Motion.AxisCount > 0)
                {
                    currentAxis = value;
                    // The event fires whenever an axis is set outside loading, including when it
                    // is the same axis as before.
                    if (!AppState.IsLoading) AxisChange();
                }
                else currentAxis = emptyAxis;
            }
        }

        public static void AxisChange()
        {
            // Sender and arguments are null, so handlers must read Axes.Axis themselves.
            if (axisIndexChangeEvent != null) axisIndexChangeEvent(null, null);
        }

        public static void AxisSpeedChange()
        {
            // The ID comes from the Axis getter, so with no device or axes it is emptyAxis's ID.
            if (AxisSpeedChangeEvent != null) AxisSpeedChangeEvent(null, new SxSpeedChangeEventArgs(Axis.ID));
        }

        public static void AxisHomeSpeedChange()
        {
            if (AxisHomeSpeedChangeEvent != null) AxisHomeSpeedChangeEvent(null, new SxSpeedChangeEventArgs(Axis.ID));
        }
    }

    public static class AxisMask
    {
        public delegate void axisMaskChangeHandler(object sender, AxisMaskChangeEventArgs e);

        public static event axisMaskChangeHandler axisMaskChangeEvent;
        private static int prvAxisMask;
        private static int currentAxisMask;
        
        public static int CurrentAxisMask
        {
            get
            {
                return currentAxisMask;
            }
            set
            {
                // prvAxisMask is updated only when the event fires, so it can lag behind
                // currentAxisMask.
                if (currentAxisMask == value) return;
                currentAxisMask = value;
                // Example: prv is 1 and loading sets the mask to 3 without an event. Setting 1
                // afterwards changes the mask but fires nothing, because it equals prv. Setting 5
                // then fires and makes prv 5. With no subscribers prv also stays behind.
                if (!AppState.IsLoading)
                {
                    if (axisMaskChangeEvent != null)
                    {
                        if(prvAxisMask != currentAxisMask)
                        {
                            axisMaskChangeEvent(null, new AxisMaskChangeEventArgs(currentAxisMask));
                            prvAxisMask = currentAxisMask;
                        }
                    }
                }
            }
        }

    }
}
