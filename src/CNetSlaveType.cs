/*
 * Maps the slave type codes decoded from C-Net slave info to display names, through a lazily
 * created shared instance. The loader branches on the returned name, so these strings must match
 * its case labels exactly. A code missing from the table makes the indexer throw
 * KeyNotFoundException.
 */
using System;
using System.Collections.Generic;

namespace ElvaVia
{
    /// <summary> 슬레이브 장치별 문서 </summary>
    public class CNetSlaveType
    {
        public static CNetSlaveType T { get { return instance.Value; } }
        /// <summary>
        /// Lazy creates the shared instance on first access to T and makes that creation
        /// thread-safe.
        /// </summary>
        static readonly Lazy<CNetSlaveType> instance = new Lazy<CNetSlaveType>(() => new CNetSlaveType());

        /// <summary>
        /// The constructor is public, so separate instances with their own table can exist besides
        /// T.
        /// </summary>
        public CNetSlaveType()
        {
        }

        /// <summary> 키코드에 대한 슬레이브장치 이름 </summary>
        public string this[int keyCode] { get { return dic[keyCode]; } }

        /// <summary> 키코드에 대한 슬레이브장치 이름 </summary>
        Dictionary<int, string> dic = new Dictionary<int, string>()
        {
            { 0, "00-32 (DO)" },
            { 1, "08-08 (DIO)" },
            { 2, "16-16 (DIO)" },
            { 3, "16-00 (DI)" },
            { 4, "32-00 (DI)" },
            { 5, "00-16 (DO)" },
            { 6, "00-24 (DO)" },
            { 11,  "DEV_DATA" },
            { 17,   "AI08A" },
            { 24,   "AO04V" },
            { 32,  "AIRTD" },
            { 33,  "AITC" },
            { 46,  "SC04_I232" },
            { 47,  "SC04_I485" },
        };
    }
}
