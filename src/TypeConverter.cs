/*
 * Provides dropdown converters for component-model property editing that map int codes to display
 * text and back. MyTypeConverter holds the table and offers the codes as standard values. Each
 * subclass only fills that table, from an enum or from a string list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;

namespace ElvaVia
{
    public class MyTypeConverter : TypeConverter
    {
        /// <summary>
        /// The derived constructor must fill this; every override dereferences it, so a bare
        /// MyTypeConverter throws NullReferenceException.
        /// </summary>
        protected Dictionary<int, string> items;

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string)) return true;
            return base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context,
                                            System.Globalization.CultureInfo culture,
                                            object value)
        {
            // Reverse lookup by text; when two codes share a text, the first one enumerated wins.
            // Unknown text or null goes to the base, which throws NotSupportedException.
            if (value != null && items.ContainsValue(value.ToString()))
                return items.Where(x => x.Value == value.ToString()).FirstOrDefault().Key;
            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context,
                                         System.Globalization.CultureInfo culture,
                                         object value, Type destinationType)
        {
            // Only a boxed int is translated, so a boxed enum goes to the base. An int with no
            // entry throws KeyNotFoundException.
            if (destinationType == typeof(string) && value != null && value.GetType() == typeof(int))
                return items[(int)value];
            return base.ConvertTo(context, culture,value, destinationType);
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // The editor shows each offered code through ConvertTo. The base
            // GetStandardValuesExclusive stays false, so other text is not ruled out.
            return new StandardValuesCollection(items.Keys);
        }
    }

    public class EnableConverter : MyTypeConverter
    {
        public EnableConverter()
        {
            // Keys are the enum's int values, so two members with the same value make ToDictionary
            // throw ArgumentException.
            items = Enum.GetValues(typeof(EnableItem)).Cast<EnableItem>().ToDictionary(t => (int)t, t => t.ToString());
        }
    }

    public class LogicConverter : MyTypeConverter
    {
        public LogicConverter()
        {
            items = Enum.GetValues(typeof(Item.Logic)).Cast<Item.Logic>().ToDictionary(t => (int)t, t => t.ToString());
        }
    }

    public class TargetConverter : MyTypeConverter
    {
        public TargetConverter()
        {
            items = Enum.GetValues(typeof(Item.TargetType)).Cast<Item.TargetType>().ToDictionary(t => (int)t, t => t.ToString());
        }
    }

    public class ControlModeConverter : MyTypeConverter
    {
        public ControlModeConverter()
        {
            items = Enum.GetValues(typeof(Item.ControlMode)).Cast<Item.ControlMode>().ToDictionary(t => (int)t, t => t.ToString());
        }
    }

    public class HomePosClrModeConverter : MyTypeConverter
    {
        public HomePosClrModeConverter()
        {
            // Keys are list positions, so the third string gets key 2.
            items = Item.HomePosClrMode.ToList().Select((s, i) => new { s, i }).ToDictionary(x => x.i, x => x.s);
        }
    }

    public class EcatHomeModeConverter : MyTypeConverter
    {
        public EcatHomeModeConverter()
        {
            // Keys are the number before the first ':' in each string, so "17:x" gets 17. A
            // missing number throws FormatException, and a repeated number throws
            // ArgumentException.
            items = Item.homeMode_E.ToList().Select((s, i) => new { s, i }).ToDictionary(x => int.Parse(x.s.Split(':')[0]), x => x.s);
        }
    }

    public class PulseHomeModeConverter : MyTypeConverter
    {
        public PulseHomeModeConverter()
        {
            items = Item.homeMode_P.ToList().Select((s, i) => new { s, i }).ToDictionary(x => x.i, x => x.s);
        }
    }

    public class NemoHomeModeConverter : MyTypeConverter
    {
        public NemoHomeModeConverter()
        {
            items = Item.homeMode_N.ToList().Select((s, i) => new { s, i }).ToDictionary(x => x.i, x => x.s);
        }
    }

    public class NelSigTypeConverter : MyTypeConverter
    {
        public NelSigTypeConverter()
        {
            items = Item.nelSignal.ToList().Select((s, i) => new { s, i }).ToDictionary(x => x.i, x => x.s);
        }
    }
}
