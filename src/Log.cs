/*
 * Keeps an in-memory, level-filtered log and turns numeric error codes into readable messages for
 * several families of motion-control devices. Add checks each LogInfo entry, keeps the latest
 * negative-coded entry in lastErrorLog, puts accepted entries into the bounded LogQ queue and then
 * raises LogAdded. LogQueueSize and LogLevel are static settings shared by every caller; setting
 * the size also resizes LogQ. GetErrorString chooses a lookup table from an explicit device type
 * or from the device currently in use. Each table is a plain switch on the code that falls back to
 * a generic unknown-error text.
 */
using ElvaVia.CMM;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace ElvaVia
{
    /// <summary>
    /// 로그 매니저
    /// </summary>
    public static class Log
    {
        /// <summary>
        /// 로그를 담는 큐의 사이즈
        /// </summary>
        private static int logQueueSize = 20000;

        /// <summary>
        /// 로그의 레벨 - 상위 레벨의 로그만 기록
        /// </summary>
        private static LogLevel logLevel = LogLevel.ERROR;

        /// <summary>
        /// 로그의 큐
        /// </summary>
        public static MyQueue<LogInfo> LogQ = new MyQueue<LogInfo>(logQueueSize);

        /// <summary>
        /// 가장 최근의 로깅
        /// </summary>
        public static LogInfo lastErrorLog = new LogInfo("Log", "", LogLevel.NONE);

        /// <summary>
        /// 로그 이벤트 델리게이트
        /// </summary>
        /// <param name="e">로그 정보</param>
        public delegate void LogEventHandler(LogInfo e);

        /// <summary>
        /// 로그가 추가될 때 발생하는 이벤트
        /// </summary>
        public static event LogEventHandler LogAdded;

        /// <summary>
        /// 로그 큐의 사이즈
        /// </summary>
        public static int LogQueueSize
        {
            get
            {
                // Returns the stored field rather than asking LogQ. This value matches the queue
                // only because the setter below writes both.
                return logQueueSize;
            }
            set
            {
                // The field and LogQ.QueueSize are updated together so the getter reports the size
                // the live queue uses. The initializer of LogQ reads logQueueSize at type start,
                // and the field is declared before LogQ, so the queue starts at 20000. Writing
                // only the field here would change the reported size but leave LogQ's QueueSize at
                // its old value.
                logQueueSize = value;
                // No range check is made, so any value the caller passes, including zero or a
                // negative number, goes straight to the queue. What MyQueue then does with it is
                // up to that class.
                LogQ.QueueSize = logQueueSize;
            }
        }

        /// <summary>
        /// 로그 레벨
        /// </summary>
        public static LogLevel LogLevel
        {
            get
            {
                // Add reads this property on every call, so a change here affects the next entry
                // without any other reset.
                return logLevel;
            }
            set
            {
                // Any value is accepted. NONE makes Add stop queueing entries, but Add still
                // copies negative-coded entries into lastErrorLog before it checks the level.
                // Other values act as an upper limit on the integer value of an entry's level,
                // while negative error codes always pass that limit.
                logLevel = value;
            }
        }

        /// <summary>
        /// 로그 정보를 추가
        /// </summary>
        /// <param name="e">추가할 로그 정보</param>
        public static void Add(LogInfo e)
        {
         
            // 중복된 로그는 삭제
            if (e.errorCode == lastErrorLog.errorCode && e.sender == lastErrorLog.sender && e.logLevel == LogLevel.ALL)
                return;

            // 에러는 따로 저장
            if (e.errorCode < 0)
                lastErrorLog = e;

            // 로그 레벨이 None이면 기록 X
            if (LogLevel == LogLevel.NONE)
                return;

            // 요청된 로그 레벨보다 상위 레벨 X
            if ((int)e.logLevel > (int)LogLevel && !(e.errorCode < 0))
                return;

            // 로그 기록
            LogQ.Enqueue(e);
            // LogAdded fires only after the entry is in LogQ, so a handler that reads the queue
            // already sees it. With no subscribers the null-conditional call does nothing, and the
            // handlers run synchronously on the thread that called Add. To get here, an entry must
            // not share errorCode and sender with lastErrorLog while having level ALL. LogLevel
            // must not be NONE, and the entry must have either a level whose integer value is not
            // above LogLevel or a negative errorCode. For example, with LogLevel ERROR an entry
            // with errorCode -5009 is queued even if its own level ranks above ERROR.
            LogAdded?.Invoke(e);
        }

        /// <summary>
        /// The zero code. Add treats only negative codes as errors, so an entry carrying this code
        /// never replaces lastErrorLog and always goes through the level filter. None of the lookup
        /// tables below has a case for 0, so GetErrorString(0) returns the fallback text of
        /// whichever table is chosen.
        /// </summary>
        public const int ErrorNONE = 0;
        /// <summary>
        /// 에러 스트링 반환
        /// </summary>
        /// <param name="errorCode">에러 코드</param>
        /// <returns>에러 스트링</returns>
        public static string GetErrorString(int errorCode, DevType deviceType = DevType.NONE)
        {
            // Everything inside the try, including reading the current device and running a table,
            // is covered. Any exception becomes its message text, so callers get a string back
            // instead of an exception.
            try
            {
                // An explicit deviceType argument always wins. Only the default NONE triggers the
                // lookup of the active or loading device below.
                var usedDevType = deviceType;
                if (deviceType == DevType.NONE)
                {
                    // When no device object exists yet, the type recorded during loading is used.
                    // Codes produced before ZalmeRex.Device is set are therefore still looked up
                    // in a table instead of falling straight to the undefined-device text.
                    usedDevType = ZalmeRex.Device == null ? AppState.loadingDeviceType : ZalmeRex.Device.DeviceType;
                }
                // The same number means different things in different tables, so the type must be
                // right before the lookup. For example, -1020 gives the cEIP device-handle text,
                // "AiSetVoltRangeMode Failed" for the network bus group and the
                // ecERR_MOT_SEQ_SKIPPED text for EtherCAT. Pulse boards turn it into "Invalid
                // Handle", but only if the parsed code is still -1020.
                switch (usedDevType)
                {
                    case DevType.PCI_Pulse:
                        // Only the pulse table reworks the code before matching. Every other table
                        // switches on the argument exactly as given.
                        return GetErrorString_Pulse(errorCode);

                    case DevType.cEIP:
                        return GetErrorString_cEIP(errorCode);

                    // Seven bus types share one table through stacked case labels. Adding another
                    // type that uses these codes needs only one more label here.
                    case DevType.RTEX:
                    case DevType.MLink2:
                    case DevType.MLink3:
                    case DevType.SSCNET3:
                    case DevType.RTEX_A6:
                    case DevType.MLink3_A:
                    case DevType.SSCNET3_H:
                        return GetErrorString_NEMO(errorCode);

                    // Hardware and software EtherCAT masters share one code table, so a code from
                    // either gives the same text.
                    case DevType.EtherCAT:
                    case DevType.Soft_EtherCAT:
                        return GetErrorString_ECAT(errorCode);

                    case DevType.CNet:
                        return GetErrorString_CNet(errorCode);

                    // The DAQ types have no table and return the same text as any type without a
                    // case. Listing them separately has no effect on the result.
                    case DevType.DAQ_SD:
                    case DevType.DAQ_LX:
                    case DevType.DAQ_DX:
                        return "UnDefined Device";
                }
                // Reached for any type not listed above, including a resolved type of NONE when
                // neither an argument nor a current or loading device supplies one.
                return "UnDefined Device";
            }
            catch (System.Exception e)
            {
                // Because the message is returned instead of being rethrown, a failure inside the
                // lookup looks to the caller like an ordinary error string. Nothing is logged
                // here.
                return e.Message.ToString();
            }
        }

        /// <summary>
        /// 에러 스트링 반환
        /// </summary>
        /// <param name="errorCode">에러 코드</param>
        /// <returns>에러 스트링</returns>
        public static string GetErrorString_Pulse(int errorCode)
        {
            // The raw code is replaced by the result of cmmErrParseReason before the switch, so
            // every case below is compared with that parsed value and not with the caller's
            // argument. A value passed in as, say, -5009 only maps to the alarm-input text if
            // parsing leaves it at -5009.
            errorCode = SafeNativeMethods.cmmErrParseReason(errorCode);

            // Each case returns directly, so the braces around the return statements only group
            // code and never fall through to the next case.
            switch (errorCode)
            {
                // Codes -290 to -600 cover memory and global memory allocation, interrupt routine
                // registration, division by zero, a bad data count and a file or device version
                // mismatch.
                case -290:
                    {
                        return "Memory allocation fail";
                    }

                case -292:
                    {
                        return "Global memory allocation fail";
                    }

                case -310:
                    {
                        return "ISR registration fail";
                    }

                case -400:
                    {
                        return "Cause divide by zero error";
                    }

                case -500:
                    {
                        return "Number of data is too small or too big";
                    }

                case -600:
                    {
                        return "Version(of file or device) mismatch";
                    }

                // Codes -1010 to -1030 mean the device id, handle or requested function cannot be
                // used with the loaded device.
                case -1010:
                    {
                        return "Invalid device id";
                    }

                case -1020:
                    {
                        return "Invalid Handle";
                    }

                case -1030:
                    {
                        return "UnSupported Function";
                    }

                // Codes -1101 to -1121 mean a rejected argument, channel, analog range or
                // frequency value.
                case -1101:
                    {
                        return "Invalid Parameter";
                    }

                case -1105:
                    {
                        return "Invalid Channel";
                    }

                case -1111:
                    {
                        return "Invalid Input Range(AI / AO)";
                    }

                case -1121:
                    {
                        return "Invalid input or output frequency";
                    }

                // Codes -1150, -1511 and -1522 report file creation, opening and reading failures.
                case -1150:
                    {
                        return "File create fail";
                    }

                case -1511:
                    {
                        return "File open fail";
                    }

                case -1522:
                    {
                        return "File reading fail";
                    }

                // Codes -1550 to -1620 cover event and thread creation, buffer size limits, the
                // missing high-resolution counter, parameters out of range and a null buffer
                // pointer.
                case -1550:
                    {
                        return "Event handle creation fail";
                    }

                case -1560:
                    {
                        return "Interrupt event instance creation fail";
                    }

                case -1570:
                    {
                        return "D/I state change monitor thread creation fail";
                    }

                case -1580:
                    {
                        return "Buffer size is too small";
                    }

                case -1590:
                    {
                        return "The installed hardware does not support a high-resolution performance counter";
                    }

                case -1600:
                    {
                        return "The range of some parameter is out of range";
                    }

                case -1610:
                    {
                        return "buffer pointer is NULL";
                    }

                case -1620:
                    {
                        return "buffer size if too big";
                    }

                // The -1630 group covers the latch queue. -1630 itself returns the group's base
                // text, and -1631 to -1633 name the specific problem: an unallocated buffer, no
                // new data, or a bad peek index.
                case -1630:
                    {
                        return "LteQueue Error Base";
                    }

                case -1631:
                    {
                        return "Queue buffer is not allocated (refer to cmmLtcQue_SetSize() function)";
                    }

                case -1632:
                    {
                        return "There's no new latch data in the queue buffer";
                    }

                case -1633:
                    {
                        return "'Index' argument of cmmLtcQue_PeekAt() function is invalid";
                    }

                // Codes -5001 to -5020 give the motion state and the cause of an abnormal stop,
                // one code per stop source such as soft limit, comparator, external limit, alarm,
                // stop or emergency input, data error or the other axis in an interpolation.
                case -5001:
                    {
                        return "On Motion";
                    }

                case -5002:
                    {
                        return "Abnormally stopped by positive soft limit";
                    }

                case -5003:
                    {
                        return "Abnormally stopped by negative soft limit";
                    }

                case -5004:
                    {
                        return "Abnormally stopped by comparator3";
                    }

                case -5005:
                    {
                        return "Abnormally stopped by comparator4";
                    }

                case -5006:
                    {
                        return "Abnormally stopped by comparator5";
                    }

                case -5007:
                    {
                        return "Abnormally stopped by (+) external limit";
                    }

                case -5008:
                    {
                        return "Abnormally stopped by (-) external limit";
                    }

                case -5009:
                    {
                        return "Abnormally stopped by alarm input signal";
                    }

                case -5010:
                    {
                        return "Abnormally stopped by CSTP input signal";
                    }

                case -5011:
                    {
                        return "Abnormally stopped by CEMG input signal";
                    }

                case -5012:
                    {
                        return "Abnormally stopped by SD input signal";
                    }

                case -5013:
                    {
                        return "Abnormally stopped by operation data error";
                    }

                case -5014:
                    {
                        return "Abnormally stopped by other axis error during interpolation";
                    }

                // Codes -5015 to -5018 report input buffer and counter problems. The -5017 and
                // -5018 texts say the axis does not stop for them.
                case -5015:
                    {
                        return "An overflow occurred in the PA/PB input buffer";
                    }

                case -5016:
                    {
                        return "Out of range position counter during interpolation";
                    }

                case -5017:
                    {
                        return "An EA/EB input error occurred (does not stop)";
                    }

                case -5018:
                    {
                        return "An PA/PB input error occurred (does not stop)";
                    }

                // -5019 and -5020 finish the stop reasons with a stopped slave axis and a software
                // emergency setting.
                case -5019:
                    {
                        return "Abnormally stopped because slave axis has been stopped";
                    }

                case -5020:
                    {
                        return "Abnormally stopped by software emergency setting";
                    }

                // Codes -5110 to -5300 describe rejected motion commands: wrong master output
                // mode, failed slave start, speed out of range or invalid, bad interpolation or
                // list-motion maps, a command skipped because the axis is running, and extended
                // list-motion failures.
                case -5110:
                    {
                        return "Master output mode is not CW/CCW mode";
                    }

                case -5120:
                    {
                        return "Slave start fail ( Motion state is not 'Wait for Pulsar Input";
                    }

                case -5130:
                    {
                        return "Speed range over";
                    }

                case -5140:
                    {
                        return "Speed setting value is not valid";
                    }

                case -5150:
                    {
                        return "Invalid interpolation map";
                    }

                case -5160:
                    {
                        return "Invalid List-Motion Map";
                    }

                case -5170:
                    {
                        return "Motion command is skipped because the axis is already running.";
                    }

                case -5180:
                    {
                        return "Interpolated position compare output map is not valid";
                    }

                case -5190:
                    {
                        return "Position data for circular interpolation is invalid";
                    }

                case -5200:
                    {
                        return "failed to add an job item to 'extend list motion'";
                    }

                case -5300:
                    {
                        return "'Extended ListMotion' is not active.";
                    }

                // -9999 returns the same text as the default branch, so the message cannot show
                // whether the library reported an unknown error or the parsed code is simply
                // missing from this table.
                case -9999:
                    {
                        return "UnKnown Error Occurred";
                    }

                // Catches every parsed code not listed, including zero and positive values.
                default:
                    return "UnKnown Error Occurred";
            }
        }

        /// <summary>
        /// 에러 스트링 반환
        /// </summary>
        /// <param name="errorCode">에러 코드</param>
        /// <returns></returns>
        public static string GetErrorString_cEIP(int errorCode)
        {
            // Unlike the pulse table, the code is matched exactly as passed in, with no parsing
            // step. Some texts here are in English and some in Korean, so the language of the
            // result depends on the code.
            switch (errorCode)
            {
                // Codes -1 to -4 are unspecified failures grouped by function family: motion,
                // digital I/O, analog I/O and general functions.
                case -1:
                    {
                        return "모션 함수 수행에 알 수 없는 오류가 발생하였습니다.";
                    }

                case -2:
                    {
                        return "DIO 함수의 수행에 알 수 없는 오류가 발생하였습니다.";
                    }

                case -3:
                    {
                        return "AD/DA 함수의 수행에 알 수 없는 오류가 발생하였습니다.";
                    }

                case -4:
                    {
                        return "범용 함수 수행에 알 수 없는 오류가 발생하였습니다.";
                    }

                // Codes -101 to -105 are communication and firmware-transfer failures: timeout,
                // bad packet data, checksum mismatch, flash erase failure and an undefined control
                // command.
                case -101:
                    {
                        return "communication timeout error.";
                    }

                case -102:
                    {
                        return "Packet data error.";
                    }

                case -103:
                    {
                        return "checksum mismatch.";
                    }

                case -104:
                    {
                        return "fail to erase flash-memory.";
                    }

                case -105:
                    {
                        return "Undefined control command has been received.";
                    }

                // Codes -290 to -600 cover the same causes as the pulse table's codes of the same
                // numbers, with slightly different wording and closing periods.
                case -290:
                    {
                        return "Memory allocation fail.";
                    }

                case -292:
                    {
                        return "Global memory allocation fail.";
                    }

                case -310:
                    {
                        return "ISR(Interrupt Service Routine) registerration fail.";
                    }

                case -400:
                    {
                        return "Cause divide by zero error.";
                    }

                case -500:
                    {
                        return "Number of data is too small or too big.";
                    }

                case -600:
                    {
                        return "Version(of file or device) mismatch.";
                    }

                // Codes -601 to -606 cover flash sector erase, write, copy and modify failures,
                // then two checks on a system configuration block's signature and comment length.
                case -601:
                    {
                        return "fail to erase a flash-memory sector.";
                    }

                case -602:
                    {
                        return "fail to write a flash-memory sector.";
                    }

                case -603:
                    {
                        return "fail to copy whole data from source sector to target sector.";
                    }

                case -604:
                    {
                        return "cannot modify the sector.";
                    }

                case -605:
                    {
                        return "TSysConfig 의 dwSign 값이 SYS_CFG_SIGN 과 맞지 않음.";
                    }

                case -606:
                    {
                        return "TSysConfig 의 dwComment 의 최대 허용바이트수 초과됨.";
                    }

                // Codes -1010 to -1121 explain more than the pulse table does, pointing the user
                // to the device id property and the load function named in the text.
                case -1010:
                    {
                        return "User set invalid device id. Refer to “DeviceId” property";
                    }

                case -1020:
                    {
                        return "Device handle is not valid. This means that loading a device has been failed or not performed. Refer to “ceGnLoad” function.";
                    }

                case -1030:
                    {
                        return "User called an unsupported function for the specified product.";
                    }

                case -1101:
                    {
                        return "Some of the function parameters are invalid.";
                    }

                case -1105:
                    {
                        return "The channel setting parameter(s) is(are) invalid.";
                    }

                case -1111:
                    {
                        return "Invalid range value (AI, AO).";
                    }

                case -1121:
                    {
                        return "User selected invalid frequency range.";
                    }

                // Codes -1501 to -1601 are file, event, thread, buffer, timer and range failures.
                // File creation is -1501 here, and -1601 (wrong range mode) has no entry in the
                // pulse table.
                case -1501:
                    {
                        return "File creation has been failed.";
                    }

                case -1511:
                    {
                        return "File openning has been failed.";
                    }

                case -1522:
                    {
                        return "File reading fail.";
                    }

                case -1550:
                    {
                        return "Event handle creation has been failed.";
                    }

                case -1560:
                    {
                        return "Interrupt event instance creation has been failed.";
                    }

                case -1570:
                    {
                        return "D/I state change monitor thread creation fail.";
                    }

                case -1580:
                    {
                        return "Buffer size is too small.";
                    }

                case -1590:
                    {
                        return "The installed hardware doesn’t support a high-resolution performance counter(when cemUtlDelayMicroSec() had failed).";
                    }

                case -1600:
                    {
                        return "The range of some parameter is out of range that it is occurred.";
                    }

                case -1601:
                    {
                        return "Wrong range mode.";
                    }

                // -5001 is described by its own text as a symbolic code that is not returned, yet
                // it still has a case so a lookup never falls to the default for it.
                case -5001:
                    {
                        return "This code is just a symbolic code. This error will never occur.";
                    }

                // Codes -5002 to -5020 give the same stop reasons as the pulse table, and -5019
                // adds that it applies only in master/slave mode.
                case -5002:
                    {
                        return "Abnormally stopped by positive soft limit.";
                    }

                case -5003:
                    {
                        return "Abnormally stopped by negative soft limit.";
                    }

                case -5004:
                    {
                        return "Abnormally stopped by comparator3.";
                    }

                case -5005:
                    {
                        return "Abnormally stopped by comparator4.";
                    }

                case -5006:
                    {
                        return "Abnormally stopped by comparator5.";
                    }

                case -5007:
                    {
                        return "Abnormally stopped by (+) external limit.";
                    }

                case -5008:
                    {
                        return "Abnormally stopped by (-) external limit.";
                    }

                case -5009:
                    {
                        return "Abnormally stopped by alarm input signal.";
                    }

                case -5010:
                    {
                        return "Abnormally stopped by CSTP input signal.";
                    }

                case -5011:
                    {
                        return "Abnormally stopped by CEMG input signal.";
                    }

                case -5012:
                    {
                        return "Abnormally stopped by SD input signal. ";
                    }

                case -5013:
                    {
                        return "Abnormally stopped by operation data error.";
                    }

                case -5014:
                    {
                        return "Abnormally stopped by other axis error during interpolation.";
                    }

                case -5015:
                    {
                        return "An overflow occurred in the PA/PB input buffer.";
                    }

                case -5016:
                    {
                        return "Out of range position counter during interpolation.";
                    }

                case -5017:
                    {
                        return "An EA/EB input error occurred (does not stop).";
                    }

                case -5018:
                    {
                        return "An PA/PB input error occurred (does not stop).";
                    }

                case -5019:
                    {
                        return "Abnormally stopped because slave axis has been stopped (Only in Master/Slave mode).";
                    }

                case -5020:
                    {
                        return "Abnormally stopped by software emergency setting.";
                    }

                // Codes -5110 to -5191 are motion command rejections. -5142 to -5145 split
                // acceleration and deceleration into too low and too high. -5180 to -5191 mean
                // something different here than the pulse codes with the same numbers, for example
                // -5190 is a latch queue size problem here but a circular interpolation problem
                // for pulse boards.
                case -5110:
                    {
                        return "Master output mode is not CW/CCW mode during Master/Slave operation.";
                    }

                case -5120:
                    {
                        return "Slave start has been failed during Master/Slave operation.";
                    }

                case -5130:
                    {
                        return "Speed setting value exceeds setting range.";
                    }

                case -5140:
                    {
                        return "Speed setting value is not valid.";
                    }

                case -5142:
                    {
                        return "Acceleration setting value is too low.";
                    }

                case -5143:
                    {
                        return "Acceleration setting value is too high.";
                    }

                case -5144:
                    {
                        return "Deceleration setting value is too low.";
                    }

                case -5145:
                    {
                        return "Deceleration setting value is too high.";
                    }

                case -5150:
                    {
                        return "Invalid Interpolation Map.";
                    }

                case -5160:
                    {
                        return "Invalid List-Motion Map.";
                    }

                case -5170:
                    {
                        return "Motion command has been skipped because the axis is already running.";
                    }

                case -5180:
                    {
                        return "Motion command is skipped because the pre-register is full of an axis.";
                    }

                case -5190:
                    {
                        return "Specified latch-que size is too big.";
                    }

                case -5191:
                    {
                        return "Latch-que is not allocated.";
                    }

                // -9999 has its own text, different from the default, so "Unknown Error." marks an
                // unknown error the library reported, while "Unknown ErrorCode" marks a code this
                // table does not list.
                case -9999:
                    {
                        return "Unknown Error.";
                    }

                // -11000 and the -20000 series cover talking to the daemon service process: a
                // failed control message, socket, timeout, empty receive, shared memory, a daemon
                // that is not running or not ready, and invalid node or map numbers.
                case -11000:
                    {
                        return "컨트롤 메시지 전송이 실패하였습니다.";
                    }

                case -20000:
                    {
                        return "데몬 서비스 프로세스와 통신이 중단 되었습니다. 이 오류는 ceSDKDaemon 이 수행중이지 않거나 , 서비스 프로세스가 동작중이지 않을 때 나타납니다.";
                    }

                case -20001:
                    {
                        return "데몬 서비스 프로세스와의 통신을 위한 SOCKET 개방에 실패하였습니다";
                    }

                case -20002:
                    {
                        return "데몬 서비스 프로세스와의 통신 시간이 초과하였습니다. 지정된 시간 동안 데몬 서비스 프로세스는 응답이 없었습니다.";
                    }

                case -20003:
                    {
                        return "해당 함수를 구동하려고 하였으나, ceGnLoad 함수가 호출되지 않았습니다.";
                    }

                case -20004:
                    {
                        return "데몬 서비스 프로세스와의 통신 중 수신이 실패하였습니다. 수신된 데이터의 길이는 0 이거나 그 이하 입니다.";
                    }

                case -20005:
                    {
                        return "공유메모리를 개방하는 작업을 실패하였습니다.";
                    }

                case -20006:
                    {
                        return "데몬 프로세스가 실행 되지 않았습니다. 데몬 프로세스 자체가 구동중이지 않을 수 있습니다.";
                    }

                case -20007:
                    {
                        return "데몬 프로세스의 활성화가 되지 않았습니다. 데몬 프로세스 자체가 구동 중이나, 준비 작업이 완료되지 않은 경우에 발생합니다. 이 상태가 지속되면, 폐사로 문의하여 주시기 바랍니다.";
                    }

                case -20008:
                    {
                        return "올바르지 않은 원격 노드 ID 입니다.";
                    }

                case -20009:
                    {
                        return "올바르지 않은 보간 맵 번호입니다.";
                    }

                // Codes -50000 to -50004 cover library load state, debug mode setup, channel
                // counts and node range. The -50004 text gives the allowed node numbers as 0 to
                // 255.
                case -50000:
                    {
                        return "라이브러리 로드가 이미 완료되어 있어, 더 이상 로드 할 필요가 없습니다.";
                    }

                case -50001:
                    {
                        return "디버그 모드를 설정하는 동안 오류가 발생하였습니다.";
                    }

                case -50002:
                    {
                        return "라이브러리 로드가 되지 않아서, 동작할 수 없습니다.";
                    }

                case -50003:
                    {
                        return "모션, DIO, AD/DA등의 채널 개수를 얻어 오거나 관련 처리부에서 채널을 찾을 수 없거나 실패하였습니다.";
                    }

                case -50004:
                    {
                        return "입력한 노드의 범위가 초과하였습니다. 노드 번호는 0 부터 255 이하로 사용됩니다.";
                    }

                // Codes -51000 to -51004 cover failed node, global channel and global setting
                // lookups. The -51000 text refers the reader to -50004.
                case -51000:
                    {
                        return "입력한 노드 번호가 유효하지 않습니다. -50004 번 에러를 참조하십시오.";
                    }

                case -51001:
                    {
                        return "해당 노드는 노드 정보 획득 시에 등록되지 않은 노드입니다.";
                    }

                case -51002:
                    {
                        return "올바르지 않은 전역 채널 번호입니다.";
                    }

                case -51003:
                    {
                        return "반환되는 채널은 올바른 채널 번호가 아닙니다.";
                    }

                case -51004:
                    {
                        return "전역 설정이 올바르지 않습니다.";
                    }

                // -61000 is a stop request for an axis that is not moving, and -70000 is a bad
                // argument to a multi-axis move.
                case -61000:
                    {
                        return "해당 모션 축은 구동 중이지 않습니다. 구동 중이지 않은 축에 대해서 SxStop 이나 SxStopEmg 를 수행하였습니다.";
                    }

                case -70000:
                    {
                        return "다축 이송 함수의 매개변수가 올바르지 않습니다.";
                    }

                // Codes -81000 to -81002 are interpolation map registration conflicts: already
                // registered, not registered, or axes outside the node.
                case -81000:
                    {
                        return "보간 제어를 수행하려고 하는 맵은 이미 등록되어 있습니다.";
                    }

                case -81001:
                    {
                        return "보간 제어를 수행하려고 하는 맵은 등록되지 않은 맵이거나, 등록되지 않은 맵을 제거하려고 하였습니다.";
                    }

                case -81002:
                    {
                        return "보간 제어를 수행하려고 맵을 구성하였습니다만, 해당 노드에서 벗어나는 모션 축수를 선택하였습니다";
                    }

                // Codes -100000 to -100004 cover configuration download and upload that found zero
                // nodes or could not read the source file.
                case -100000:
                    {
                        return "Default 다운로드를 대상으로 하는 디폴트 설정값을 요구하는 노드가 0 개 입니다.";
                    }

                case -100001:
                    {
                        return "업로드를 대상으로 하는 노드가 0 개입니다.";
                    }

                case -100002:
                    {
                        return "다운로드를 하려고 하는 대상 파일을 읽을 수 없습니다.";
                    }

                case -100003:
                    {
                        return "다운로드를 하려고 하는 대상 파일의 내부 노드 개수가 0 이거나, 그 이하입니다.";
                    }

                case -100004:
                    {
                        return "다운로드를 하려고 하는 대상 파일을 통해 다운로드를 하였으나, 실제 다운로드된 노드가 0이거나, 그 이하입니다.";
                    }

                // -500000 is the lowest code in this table and marks a function the current
                // version does not support.
                case -500000:
                    {
                        return "현재 기능이 지원되지 않는 함수입니다.";
                    }

                // Any code not listed, including zero and positive values, ends here with a
                // generic text.
                default:
                    {
                        return "Unknown ErrorCode";
                    }
            }
        }

        /// <summary>
        /// 에러 스트링 반환
        /// </summary>
        /// <param name="errorCode">에러 코드</param>
        /// <returns></returns>
        public static string GetErrorString_NEMO(int errorCode)
        {
            // Codes are matched directly. This one table serves every network bus family grouped
            // in GetErrorString, so a change here affects all of them.
            switch (errorCode)
            {
                // Codes -1 to -8 cover buffer range, a full listed queue, data exchange with the
                // driver, immediate reply failure, a full immediate queue and low memory.
                case -1:
                    {
                        return "Invalid Buffer range";
                    }

                case -2:
                    {
                        return "Listed Queue Full";
                    }

                case -3:
                    {
                        return "WDM 드라이버와의 데이터 교환 실패";
                    }

                case -5:
                    {
                        return "Immediately Reply Fail";
                    }

                case -6:
                    {
                        return "Immediately Queue Full";
                    }

                case -8:
                    {
                        return "Not Enough memory";
                    }

                // Codes -10 to -17 are validation failures for function parameters, axis settings,
                // speed, interpolation and listed-motion maps, axis count, configuration file path
                // and control mode.
                case -10:
                    {
                        return "Some of the function parameters are invalid";
                    }

                case -11:
                    {
                        return "The axis setting parameter(s) is (are) invalid";
                    }

                case -12:
                    {
                        return "Speed setting value is not valid";
                    }

                case -13:
                    {
                        return "Invalid Interpolation Map";
                    }

                case -14:
                    {
                        return "Invalid Listed-Motion Map";
                    }

                case -15:
                    {
                        return "Invalid number of axis(Mx)";
                    }

                case -16:
                    {
                        return "Invalid Config File Path";
                    }

                case -17:
                    {
                        return "Invalid Control Mode Applied";
                    }

                // Codes -50 to -55 are abnormal stop reasons: soft limits, external limits, alarm
                // input, and a communication error between controller and slave nodes.
                case -50:
                    {
                        return "Abnormally stopped by Positive soft limit";
                    }

                case -51:
                    {
                        return "Abnormally stopped by Negative soft limit";
                    }

                case -52:
                    {
                        return "Abnormally stopped by (+) external limit";
                    }

                case -53:
                    {
                        return "Abnormally stopped by (-) external limit";
                    }

                case -54:
                    {
                        return "Abnormally stopped by alarm input signal";
                    }

                case -55:
                    {
                        return "Abnormally stopped by communication error between NC and Slave nodes";

                    }

                // Codes -60 to -71 are motion commands that were skipped or failed: axis already
                // running, alarm active, servo off, a failed servo-on or servo-off retry, or a
                // software emergency.
                case -60:
                    {
                        return "Motion Command has been skipped because the axis is already running";
                    }

                case -61:
                    {
                        return "Motion Command has been skipped because Alarm signal";
                    }

                case -62:
                    {
                        return "Motion Command has been skipped because the ServoPack state is OFF";
                    }

                case -63:
                    {
                        return "Motion Command ServoOn has been failed in retry command";
                    }

                case -64:
                    {
                        return "Motion Command ServoOff has been failed in retry command";
                    }

                case -71:
                    {
                        return "Motion Command has been skipped by software emergency";
                    }

                // -87 and -110 are a bad library command parameter and a failed read of the driver
                // file.
                case -87:
                    {
                        return "Library Command Parameter is Invalid";
                    }

                case -110:
                    {
                        return "File read error : .sys";
                    }

                // Codes -1000 to -1013 check the slave device type and connection, channel and
                // parameter ranges, a null parameter buffer and the motion map index.
                case -1000:
                    {
                        return "Slave Device is Not Servo Driver";
                    }

                case -1001:
                    {
                        return "Slave Device is Not NETIO Node Master";
                    }

                case -1002:
                    {
                        return "Slave Device is Not Connected";
                    }

                case -1010:
                    {
                        return "Slave Channel in Device is Out of Range";
                    }

                case -1011:
                    {
                        return "Given Parameter is Out of Range";
                    }

                case -1012:
                    {
                        return "Parameter buffer is NUL";
                    }

                case -1013:
                    {
                        return "Motion IxMapIndex is Out of Range";
                    }

                // Codes -1020 to -1043 name the analog input or output call that failed, so the
                // text identifies the operation more than the cause.
                case -1020:
                    {
                        return "AiSetVoltRangeMode Failed";
                    }

                case -1021:
                    {
                        return "AiGetVoltRangeMode Failed";
                    }

                case -1022:
                    {
                        return "AiGetRangeDigit Failed";
                    }

                case -1031:
                    {
                        return "AiGetVolt Failed";
                    }

                case -1032:
                    {
                        return "Immediately Reply Fail";
                    }

                case -1033:
                    {
                        return "AiGetCurrent Failed";
                    }

                case -1041:
                    {
                        return "AoOutVolt Failed";
                    }

                case -1042:
                    {
                        return "AoOutDigit Failed";
                    }

                case -1043:
                    {
                        return "AoOutCurrent Failed";
                    }

                // -1168 and -4319 sit out of numeric order among the -10xx cases. C# requires each
                // label to be unique, so their position in the switch does not change the result.
                case -1168:
                    {
                        return "Device is not detected";
                    }

                // Codes -1050 to -1061 are an I/O type mismatch and motion I/O property checks,
                // including a zero distance or speed unit.
                case -1050:
                    {
                        return "DI/DO Type is not match";
                    }

                case -1060:
                    {
                        return "CfgMioProperty ID is Invalid";
                    }

                case -1061:
                    {
                        return "CfgMioProperty Dist/Speed Unit is 0";
                    }

                // Codes -1070 to -1083 are failed homing completion and failed reads of motion
                // state, I/O status, count and speed.
                case -1070:
                    {
                        return "HomeSetSuccess Failed";
                    }

                case -1080:
                    {
                        return "ReadMotionState Failed";
                    }

                case -1081:
                    {
                        return "ReadMIOStatus Failed";
                    }

                case -4319:
                    {
                        return "Device is not available";
                    }

                case -1082:
                    {
                        return "StGetCount Failed";
                    }

                case -1083:
                    {
                        return "StGetSpeed Failed";
                    }

                // Codes -1090 to -1092 are master/slave registration failures: a general failure,
                // an invalid axis, or the same axis used for both roles.
                case -1090:
                    {
                        return "Master/Slave register Failed";
                    }

                case -1091:
                    {
                        return "Master/Slave register Axis is Invalid";
                    }

                case -1092:
                    {
                        return "Master/Slave register Axis is same";
                    }

                default:
                    {
                        // Codes not listed, including zero and positive values, get the generic
                        // text.
                        return "UnKnown Error Occurred";
                    }
            }
        }

        /// <summary>
        /// 에러 스트링 반환
        /// </summary>
        /// <param name="errorCode">에러 코드</param>
        /// <returns></returns>
        public static string GetErrorString_ECAT(int errorCode)
        {
            // Each text begins with the library's symbolic error name, and many add a Korean
            // explanation in parentheses. Callers that parse the result can split on the first
            // space to get the name.
            switch (errorCode)
            {
                // Codes -5 to -12 cover device loading, reading the driver and firmware versions,
                // an inactive master device, an unfinished boot, invalid board or device index,
                // and version mismatch between library, driver and firmware.
                case -5:
                    {
                        return "ecERR_DEVICE_NOT_LOADED (지정된 디바이스가 로드되지 않은 경우)";
                    }

                case -6:
                    {
                        return "ecERR_WDM_VER_READ_FAIL (WDM 드라이버에서 버전 정보를 읽는데 실패한 경우)";
                    }

                case -7:
                    {
                        return "ecERR_FW_VER_READ_FAIL (Firmware 버전 정보를 읽는데 실패한 경우)";
                    }

                case -8:
                    {
                        return "ecERR_DEV_INACTIVE (Master Device가 정상적으로 동작하지 않는 경우)";
                    }

                case -9:
                    {
                        return "ecERR_DEV_BOOT_NOT_COMPT (Master Device가 아직 부트업이 완료되지 않은 경우)";
                    }

                case -10:
                    {
                        return "ecERR_INVALID_BOARDID";
                    }

                case -11:
                    {
                        return "ecERR_INVALID_DEVIDX";
                    }

                case -12:
                    {
                        return "ecERR_INVALID_VERSION (SDK(DLL), WDM 드라이버, 펌웨어(Firmware) 상호간에 버전이 호환되지 않는 경우)";
                    }

                // Codes -20 to -73 are validation of network id, slave, channel, interpolation and
                // list-motion maps, arguments, handles, result and size data, plus null
                // shared-memory and process-data pointers from the driver.
                case -20:
                    {
                        return "ecERR_INVALID_NETID";
                    }

                case -21:
                    {
                        return "ecERR_INVALID_NETID_CONFIG";
                    }

                case -25:
                    {
                        return "ecERR_INVALID_SLAVEID (슬레이브 인덱스 또는 슬레이브 주소가 잘못된 경우)";
                    }

                case -30:
                    {
                        return "ecERR_INVALID_CHANNEL (축번호 또는 채널번호 등이 잘못된 경우)";
                    }

                case -40:
                    {
                        return "ecERR_INVALID_IXMAP_IDX (Motion 제어 기능에서 Interpolation 보간 맵 번호가 잘못된 경우)";
                    }

                case -50:
                    {
                        return "ecERR_INVALID_IXMAP_AXES (IXMAP에 포함된 축의 구성이 잘못된 경우)";
                    }

                case -55:
                    {
                        return "ecERR_INVALID_LMMAP_IDX (리스트모션 보간 맵 번호가 잘못된 경우)";
                    }

                case -60:
                    {
                        return "ecERR_INVALID_FUNC_ARG (함수의 매개변수가 유효하지 않은 값인 경우)";
                    }

                case -65:
                    {
                        return "ecERR_INVALID_HANDLE (Invalid handle value가 매개변수로 전달된 경우)";
                    }

                case -66:
                    {
                        return "ecERR_INVALID_RESULT_DATA (결과 데이터가 유효하지 않은 경우)";
                    }

                case -67:
                    {
                        return "ecERR_INVALID_SIZE_INFO (크기 관련 데이터 정보가 유효하지 않은 경우)";
                    }

                case -69:
                    {
                        return "ecERR_NULL_DLLNETCTXT";
                    }

                case -70:
                    {
                        return "ecERR_NULL_WDMNETCTXT (WDM 드라이버에서 제공하는 공유메모리 포인터가 NULL인 경)";
                    }

                case -71:
                    {
                        return "ecERR_NULL_INPDOLMEM (WDM 드라이버에서 제공하는 InPDO용 논리메모리 포인터가 NULL인 경우)";
                    }

                case -72:
                    {
                        return "ecERR_NULL_OUTPDOLMEM *WDM 드라이버에서 제공하는 OutPDO용 논리메모리 포인터가 NULL인 경우)";
                    }

                case -73:
                    {
                        return "ecERR_INVALID_AXIS_INPDO_TYPE (현재 설정되어 있는 Axis InputPDO 형식이 원하는 데이터를 지원하지 않음)";
                    }

                // Codes -80 to -184 cover process-data sections, memory addresses, buffers, I/O
                // mapping, files, mutex, event and thread creation, XML reading, firmware
                // signature and verification, EEPROM writes, AL state and channel type.
                case -80:
                    {
                        return "ecERR_INVALID_SECTION_ID (PDO Section ID가 올바르지 않거나, 환경설정된 섹션 리스트에 없는 경우)";
                    }

                case -90:
                    {
                        return "ecERR_INVALID_LOG_MEM_ADDR (Logical Memory의 주소값이 올바르지 않은 경우)";
                    }

                case -95:
                    {
                        return "ecERR_INVALID_BUFFER (버퍼의 주소값이 유효하지 않은 경우)";
                    }

                case -100:
                    {
                        return "ecERR_INVALID_IO_CHAN_MAP_DATA (I/O 채널 맵핑 데이터의 일부 멤버값이 올바르지 않은 경우)";
                    }

                case -110:
                    {
                        return "ecERR_INVALID_FILE_PATH (지정한 파일의 경로가 잘못되었거나 파일이 없는 경우)";
                    }

                case -111:
                    {
                        return "ecERR_INTERNAL_PROCESS_FAULT (내부 연산 오류)";
                    }

                case -112:
                    {
                        return "ecERR_MUTEX_CREATE_FAIL (Mutex 생성 실패)";
                    }

                case -113:
                    {
                        return "ecERR_EVENT_CREATE_FAIL (이벤트 핸들 생성 실패)";
                    }

                case -114:
                    {
                        return "ecERR_THREAD_CREATE_FAIL (쓰레드 생성 실패)";
                    }

                case -120:
                    {
                        return "ecERR_FILE_OPEN_FAIL";
                    }

                case -125:
                    {
                        return "ecERR_FILE_NOT_FOUND (지정한 파일이 검색되지 않은 경우)";
                    }

                case -130:
                    {
                        return "ecERR_FILE_READ_ERROR (파일을 읽는 과정에서 에러가 발생한 경우)";
                    }

                case -140:
                    {
                        return "ecERR_FILE_VERIF_DATA_ERROR (CFG파일 Verfication을 수행했을 때 상호간의 데이터가 일치하지 않는 경우)";
                    }

                case -150:
                    {
                        return "ecERR_MEM_ALLOC_FAIL (Memory Allocation fail)";
                    }

                case -160:
                    {
                        return "ecERR_XML_POS_SAVE_ERR (XML 데이터 읽기할 때 현재의 TREE position을 저장하는데 오류가 발생한 경우)";
                    }

                case -165:
                    {
                        return "ecERR_XML_ELEM_NOT_FOUND (XML 데이터 읽기할 때 지정한 Element가 검색되지 않은 경우)";
                    }

                case -166:
                    {
                        return "ecERR_INVALID_ODLIST_LEN_INFO (슬레이브로부터 전달된 SDO Info. OD List의 크기 정보가 유효하지 않은 경우)";
                    }

                case -180:
                    {
                        return "ecERR_INVALID_FIRMWARE_SIGN (마스터장치에 다운로드 되어 있는 펌웨어의 signature가 유효하지 않은 경우)";
                    }

                case -181:
                    {
                        return "ecERR_FW_VERIF_DATA_MISMATCH (F/W Download를 한 후에 Verify 과정에서 데이터가 일치하지 않은 경우)";
                    }

                case -182:
                    {
                        return "ecERR_EEPROM_WRITE_FAIL (ESC의 EEPROM에 데이터 쓰기 실패)";
                    }

                case -183:
                    {
                        return "ecERR_IMPROPER_AL_STATE (AL-STATE가 적절하지 않은 경우)";
                    }

                case -184:
                    {
                        return "ecERR_INVALID_CHANNEL_TYPE (유효하지 않은 채널 형식인 경우)";
                    }

                // Codes -1010 to -1040 are motion faults: servo alarm, a sequence skipped because
                // the axis is running, a full list-motion queue, and list-motion control taken by
                // another process.
                case -1010:
                    {
                        return "ecERR_MOT_SERVO_ALARM (Servo driver에 알람이 발생한 경우)";
                    }

                case -1020:
                    {
                        return "ecERR_MOT_SEQ_SKIPPED (Motion command has been skipped because the axis is already running)";
                    }

                case -1030:
                    {
                        return "ecERR_MOT_LM_QUE_FULL (ListMotion Queue가 꽉차서 리스트모션 커맨드를 Queueing할 수 없는 경우)";
                    }

                case -1040:
                    {
                        return "ecERR_MOT_LM_INVALID_OWNERSHIP (동일한 ListMotion 맵에 대한 제어권을 다른 프로세스에서 가로챈 경우)";
                    }

                // Codes -5001 to -5020 are DSP command failures: a bad DSP index, interrupt,
                // acknowledge clear and set timeouts, a pending-request list failure, and an
                // answer timeout.
                case -5001:
                    {
                        return "ERR_INVALID_DSP_IDX (잘못된 DSP Index를 매개변수로 커맨드를 요청한 경우)";
                    }

                case -5005:
                    {
                        return "ERR_DSPCMD_IRQ_TIMEOUT (DSP Command 요청 인터럽트 요청이 제한된 시간내에 성공하지 못한 경우)";
                    }

                case -5006:
                    {
                        return "ERR_DSPCMD_ACK_CLR_TIMEOUT (DSP 가 PCI Command에 대한 Ack 플래그를 정해진 시간 내에 클리어하지 않은 경우)";
                    }

                case -5007:
                    {
                        return "ERR_DSPCMD_ACK_SET_TIMEOUT (DSP 가 PCI Command에 대한 Ack 플래그를 정해진 시간 내에 셋하지 않은 경우)";
                    }

                case -5010:
                    {
                        return "ERR_PENDEDIRP_ADDTOLIST_FAIL (특정 IRP를 PendingList에 등록하려했으나 실패)";
                    }

                case -5020:
                    {
                        return "ERR_DSPCMD_ANS_TIMEOUT (DSP 커맨드가 제한된 시간 내에 응답을 하지 않음)";
                    }

                // Codes -10010 to -10100 are general master-command failures: bad arguments,
                // datagram or command allocation, timeouts, missing items, a small buffer, an
                // unset physical address, register size limits, slave id and state change.
                case -10010:
                    {
                        return "ecERR_GEN_INVAL_ARGUMENT (함수 호출 시에 매개변수값이 잘못된 경우)";
                    }

                case -10020:
                    {
                        return "ecERR_GEN_DGRAM_OBJ_ALLOC_FAIL (Slave에서 DataGram 메모리를 할당하는데 실패함)";
                    }

                case -10025:
                    {
                        return "ecERR_GEN_MCMD_ALLOC_FAIL (Slave에서 DataGram 메모리를 할당하는데 실패함)";
                    }

                case -10030:
                    {
                        return "ecERR_GEN_MCMD_TIMEOUT (MasterCmd 처리 타임아웃)";
                    }

                case -10040:
                    {
                        return "ecERR_GEN_MCMD_ITEM_NOT_FOUND ( 지정한 MCmdIdx에 대한 MasterCmd Item을 리스트에서 찾을 수 없는 경우)";
                    }

                case -10050:
                    {
                        return "ecERR_GEN_BUF_SIZE_TOO_SMALL";
                    }

                case -10060:
                    {
                        return "ecERR_GEN_SLV_PHYSADDR_NOT_SET (Slave에 Physical Address가 셋팅되지 않음)";
                    }

                case -10070:
                    {
                        return "ecERR_GEN_INVAL_REG_RW_SIZE (Slave Register Read/Write 시에 허용된 크기보다 큰 데이터를 Read/Write한 경우)";
                    }

                case -10080:
                    {
                        return "ecERR_GEN_INVAL_SLAVE_ID";
                    }

                case -10090:
                    {
                        return "ecERR_GEN_ECSLV_OBJ_NOT_FOUND (TEcSlave 객체 포인터가 null인 경우)";
                    }

                case -10100:
                    {
                        return "ecERR_GEN_STATE_CHANGE_FAIL (EcSlave 객체 포인터가 null인 경우)";
                    }

                // Codes -10210 to -10290 are slave identity reads and configuration steps that
                // failed. Their texts point to the error sub-data for the detailed cause, which
                // this method does not receive.
                case -10210:
                    {
                        return "ecERR_CMD_VENDID_READ_FAIL (Vendor ID 읽기 실패. 세부 실패 원인은 서브데이터 참고)";
                    }

                case -10220:
                    {
                        return "ecERR_CMD_PRODCODE_READ_FAIL (Product Code 읽기 실패. 세부 실패 원인은 서브데이터 참고)";
                    }

                case -10230:
                    {
                        return "ecERR_CMD_REVNO_READ_FAIL (Revision No. 읽기 실패. 세부 실패 원인은 서브데이터 참고)";
                    }

                case -10240:
                    {
                        return "ecERR_CMD_SERNO_READ_FAIL (Serial No. 읽기 실패. 세부 실패 원인은 서브데이터 참고)";
                    }

                case -10250:
                    {
                        return "ecERR_CMD_SET_PHY_ADDR_FAIL (Physical Address 셋팅 실패. 세부 실패 원인은 서브데이터 참고)";
                    }

                case -10260:
                    {
                        return "ecERR_CMD_SET_DL_CTL_REG_FAIL (DL Control Register 셋팅 실패. 세부 실패 원인은 서브데이터 참고)";
                    }

                case -10265:
                    {
                        return "ecERR_CMD_SET_AL_STATE_CHANGE_FAIL (AL State 변경 과정 중에 에러 발생)";
                    }

                case -10270:
                    {
                        return "ecERR_CMD_PDOMAP_ASSIGN_FAIL (In/Out PDO Map Assign 실패. 세부 실패 원인은 서브데이터 참고)";
                    }

                case -10280:
                    {
                        return "ecERR_CMD_FMMU_SETTING_FAIL (In/Out PDO Map Assign 실패. 세부 실패 원인은 서브데이터 참고)";
                    }

                case -10290:
                    {
                        return "ecERR_CMD_PDO_SYNC_MODE_SET_FAIL (In/Out PDO Map Assign 실패. 세부 실패 원인은 서브데이터 참고)";
                    }

                // Codes -10405 to -10415 are command and state-change timeouts and a disconnected
                // slave.
                case -10405:
                    {
                        return "ecERR_ECG_DGRM_TIMEOUT (특정 EC 커맨드에 대해서 제한 시간 이내에 유효한 응답을 수신하지 못하  경우)";
                    }

                case -10410:
                    {
                        return "ecERR_ECG_STATE_CHANGE_TIMEOUT (Slave의 State Change를 요청했으나 실제 변경하는데 제한된 시간을 초과한 경우)";
                    }

                case -10415:
                    {
                        return "ecERR_ECG_SLAVE_DISCON (Slave가 disconnected 상태인 경우)";
                    }

                // Codes -10610 to -10660 are mailbox and SDO failures. For -10660 the text says
                // the abort code is in the slave's last error sub-data.
                case -10610:
                    {
                        return "ecERR_MBX_COE_NOT_SUPP (지정한  슬레이브가 CoE 프로토콜을 지원하지 않는 경우)";
                    }

                case -10620:
                    {
                        return "ecERR_MBX_INVAL_SDO_RESP (SDO Command에 대한 응답 프레임이 올바르지 않음)";
                    }

                case -10630:
                    {
                        return "ecERR_MBX_INVAL_SDO_SIZE (SDO의 Size 정보가 잘못된 경우)";
                    }

                case -10640:
                    {
                        return "ecERR_MBX_SDO_DATA_SIZE_ERR (SDO 데이터가 제한된 크기보다 큰 경우)";
                    }

                case -10650:
                    {
                        return "ecERR_MBX_INVAL_SLAVE_ID (Slave Id가 잘못 지정된 경우)";
                    }

                case -10660:
                    {
                        return "ecERR_MBX_TXFER_ABORTED (Mailbox 통신이 abort됨, 이 때 Abort Code ID를 알려면 TEcSlave::LastErrSubData를 참조)";
                    }

                // Codes -10810 to -10840 are process-data size, buffer allocation and sync manager
                // index errors.
                case -10810:
                    {
                        return "ecERR_INVALID_PDO_SIZE (PDO 크기 정보가 잘못된 경우)";
                    }

                case -10820:
                    {
                        return "ecERR_PDO_BUF_ALLOC_FAIL (PDO 버퍼 할당 실패)";
                    }

                case -10830:
                    {
                        return "ecERR_INVALID_OUTPDO_SM_IDX (OutPDO에 대한 SM 인덱스가 올바르지 않다)";
                    }

                case -10840:
                    {
                        return "ecERR_INVALID_INPDO_SM_IDX (OutPDO에 대한 SM 인덱스가 올바르지 않다)";
                    }

                // Codes -11010 to -11060 are inter-process message queue failures with the ec
                // prefix. The -20410 to -20460 range below repeats the same set with the ea
                // prefix.
                case -11010:
                    {
                        return "ecERR_IPC_MSGQ_HEAP_CRE_FAIL (IPC Message Que를 위한 Heap을 생성하는데 실패)";
                    }

                case -11020:
                    {
                        return "ecERR_IPC_MSGQ_CRE_FAIL (IPC Message Que를 생성하느데 실패)";
                    }

                case -11030:
                    {
                        return "ecERR_IPC_INVAL_ECM_DATASIZE (EcmCmd의 DataSize로 지정된 값이 너무 큰 경우)";
                    }

                case -11040:
                    {
                        return "ecERR_IPC_MSGQ_PUT_FAIL (IPC Message Que에 메시지를 Put하는데 실패함 (MessageQ_put() 함수 실행 실패))";
                    }

                case -11050:
                    {
                        return "ecERR_IPC_NOTIEVT_FAIL (IPC Notification event를 처리하는데 에러가 발생)";
                    }

                case -11060:
                    {
                        return "ecERR_IPC_WAITACK_TIMEOUT (IPC Message 를 잘 받았다는 EcatMast측의 ACK 메시지 수신에 대한 타임아웃 발생)";
                    }

                // Codes -20010 to -20041 are allocation, flash device open, write and read,
                // firmware signature, and buffer size or pointer failures with the ea prefix.
                case -20010:
                    {
                        return "eaERR_GEN_MALLOC_FAIL (memory allocation fail)";
                    }

                case -20030:
                    {
                        return "eaERR_FLASH_DEV_OPEN_FAIL (Flash 메모리장치를 open하는데 에러가 발생한 경우)";
                    }

                case -20031:
                    {
                        return "eaERR_FLASH_DEV_WRITE_FAIL (Flash 메모리장치에 데이터를 쓰기하는 과정에서 에러가 발생한 경우)";
                    }

                case -20032:
                    {
                        return "eaERR_FLASH_DEV_READ_FAIL (Flash 메모리장치에 데이터를 읽기하는 과정에서 에러가 발생한 경우)";
                    }

                case -20035:
                    {
                        return "eaERR_INVALID_FWU_SIGNATURE (Flash 메모리장치에 저장된 FW 정보가 유효하지 않은 경우)";
                    }

                case -20040:
                    {
                        return "eaERR_INVALID_BUF_SIZE (Buffer size 정보가 잘못된 경우)";
                    }

                case -20041:
                    {
                        return "eaERR_INVALID_BUFFER (지정된 버퍼가 NULL이거나 잘못된 버퍼가 지정된 경우)";
                    }

                // Codes -20210 to -20280 are PCI command failures. For -20210 the text says the
                // error sub-data holds the command id.
                case -20210:
                    {
                        return "eaERR_PCICMD_TIMEOUT (PciCmd를 처리하는 과정에서 타임아웃 발생함. 이때 Error SubData는 CmdId를 나타낸다)";
                    }

                case -20220:
                    {
                        return "eaERR_PCICMD_INVALID_CMDID (PciCmd의 CommandID가 유효하지 않음)";
                    }

                case -20230:
                    {
                        return "eaERR_PCICMD_INVALID_ARG (PciCmd의 Argument가 유효하지 않음)";
                    }

                case -20240:
                    {
                        return "eaERR_PCICMD_INVALID_SLVIDX (PciCmd의 SlaveIndex 가 잘못 전달된 경우)";
                    }

                case -20250:
                    {
                        return "eaERR_PCICMD_INVALID_AXIS (Motion PciCmd의 Axis 매개변수가 잘못 전달된 경우)";
                    }

                case -20260:
                    {
                        return "eaERR_PCICMD_INVALID_IXMAP_IDX (Motion PciCmd의 Axis 매개변수가 잘못 전달된 경우)";
                    }

                case -20270:
                    {
                        return "eaERR_PCICMD_HOME_START_TIMEOUT (Homing을 시작시켰으나 서보드라이버가 Homing을 진행하지 않는 경우)";
                    }

                case -20280:
                    {
                        return "eaERR_PCICMD_INVALID_AL_STATE (해당 커맨드를 실행할 수 있는 AL State가 아닌 경우)";
                    }

                case -20410:
                    {
                        return "eaERR_IPC_MSGQ_HEAP_CRE_FAIL (IPC Message Que를 위한 Heap을 생성하는데 실패)";
                    }

                case -20420:
                    {
                        return "eaERR_IPC_MSGQ_CRE_FAIL (IPC Message Que를 생성하느데 실패)";
                    }

                case -20430:
                    {
                        return "eaERR_IPC_INVAL_EAPC_DATASIZE (EapCmd의 DataSize로 지정된 값이 너무 큰 경우)";
                    }

                case -20440:
                    {
                        return "eaERR_IPC_MSGQ_PUT_FAIL (IPC Message Que에 메시지를 Put하는데 실패함 (MessageQ_put() 함수 실행 실패))";
                    }

                case -20450:
                    {
                        return "eaERR_IPC_NOTIEVT_FAIL (IPC Notification event를 처리하는데 에러가 발생)";
                    }

                case -20460:
                    {
                        return "eaERR_IPC_WAITACK_TIMEOUT (IPC Message 를 잘 받았다는 EcatMast측의 ACK 메시지 수신에 대한 타임아웃 발생)";
                    }

                // Codes -21002 to -21017 are a full axis motion queue and parameter validation for
                // axes, speed, maps, axis count, master axis and spline setup.
                case -21002:
                    {
                        return "eaERR_AXIS_MOT_QUE_FULL (axis-motion-que가 꽉차서 모션을 예약하지 못하였음)";
                    }

                case -21010:
                    {
                        return "eaERR_INVALID_PARAMETER (Some of the funcion parameters are invalid)";
                    }

                case -21011:
                    {
                        return "eaERR_INVALID_AXIS (The axis setting parameter(s) is(are) invalid)";
                    }

                case -21012:
                    {
                        return "eaERR_INVALID_SPEED_SET (Speed setting value is not valid)";
                    }

                case -21013:
                    {
                        return "eaERR_INVALID_IXMAP (Invalid Interpolation Map)";
                    }

                case -21014:
                    {
                        return "eaERR_INVALID_LMMAP (Invalid List-Motion Map)";
                    }

                case -21015:
                    {
                        return "eaERR_INVALID_NUMAXIS (Invlaid number of axis(Mx))";
                    }

                case -21016:
                    {
                        return "eaERR_INVALID_MAST_AXIS (Invlaid master axis settings for Master/Slave Motion)";
                    }

                case -21017:
                    {
                        return "eaERR_INVALID_SPLINE_SETUP (SpineSetup() 함수가 수행되지 않은 상태에서 Spline보간 관련 다른 함수를 실행한 경우)";
                    }

                // -21038 is listed before -21030 to -21037. Case order has no effect on which text
                // a code returns.
                case -21038:
                    {
                        return "eaERR_INVALID_POS_DATA (Position 데이터가 유효하지 않은 경우)";
                    }

                case -21030:
                    {
                        return "eaERR_IX_AXES_NOT_DEFINED (보간 축 설정이 수행되지 않은 경우)";
                    }

                case -21035:
                    {
                        return "eaERR_IX_OBJ_POOL_FULL (spline/MPRLin2X 등의  object 등록 pool에 현재 등록되어 있는 object가 최대 갯수만큼 등록되어서 더 이상 추가할 수 없는 경우)";
                    }

                case -21036:
                    {
                        return "eaERR_IX_OBJ_NOT_FOUND (spline/MPRLin2X 등의  object pool에서 지정한 SPLINE OBJECT를 찾을 수 없음)";
                    }

                case -21037:
                    {
                        return "eaERR_IX_OBJ_NOT_BUILDED (spline/MPRLin2X 등의  object Build를 수행하지 않고 이송 시작을 수행한 경우)";
                    }

                // Codes -21047 to -21057 are stop reasons: collision avoidance, hardware and
                // software emergency, soft and external limits, alarm, communication error,
                // another axis's error, and servo off.
                case -21047:
                    {
                        return "eaERR_STOP_BY_COLLA (충돌방지조건에 의해서 정지된 경우)";
                    }

                case -21048:
                    {
                        return "eaERR_STOP_BY_HEMG (HEMG(Hardware Emergnecy Input) 신호에 의해서 정지)";
                    }

                case -21049:
                    {
                        return "eaERR_STOP_BY_SEMG (HEMG(Software Emergnecy Input) 신호에 의해서 정지)";
                    }

                case -21050:
                    {
                        return "eaERR_STOP_BY_SLP (Abnormally stopped by positive soft limit)";
                    }

                case -21051:
                    {
                        return "eaERR_STOP_BY_SLN (Abnormally stopped by negative soft limit)";
                    }

                case -21052:
                    {
                        return "eaERR_STOP_BY_ELP (Abnormally stopped by (+) external limit)";
                    }

                case -21053:
                    {
                        return "eaERR_STOP_BY_ELN (Abnormally stopped by (-) external limit)";
                    }

                case -21054:
                    {
                        return "eaERR_STOP_BY_ALM (Abnormally stopped by alarm input signal)";
                    }

                case -21055:
                    {
                        return "eaERR_STOP_BY_COMM_ERROR (Abnormally Stopped by communication error)";
                    }

                case -21056:
                    {
                        return "eaERR_STOP_BY_OTHER_AXIS (다른 축과의 협업 이송 중에 다른 축의 에러에 의해서 정지된 경우)";
                    }

                case -21057:
                    {
                        return "eaERR_STOP_BY_SVOFF (SERVO-OFF된 상태에서 이송명령이 내려진 경우, 또는 이송 중에 SERVO-OFF된 경우)";
                    }

                // Codes -21060 to -21064 are commands skipped because the axis was running, the
                // servo driver was in alarm, or the servo was in the wrong on or off state.
                case -21060:
                    {
                        return "eaERR_MOT_SEQ_SKIPPED (Motion command has been skipped because the axis is already running)";
                    }

                case -21062:
                    {
                        return "eaERR_SKIPPED_BY_SERVO_FAULT (Motion Control Command is skipped because of servo-driver alarm)";
                    }

                case -21063:
                    {
                        return "eaERR_SKIPPED_BY_SERVO_OFF (Motion Control Command is skipped because of 'Operation Enable(Servo-ON)' state is off)";
                    }

                case -21064:
                    {
                        return "eaERR_SKIPPED_BY_SERVO_ON (서보온이 되어 있는 상태에서 처리할 수 없는 명령이 하달되어 해당 명령의 수행이 되지 않은 경우)";
                    }

                // Codes -21070 to -21099 are homing failures. Only the first and last step-timeout
                // codes are listed, so -21081 to -21098 fall to the default text.
                case -21070:
                    {
                        return "eaERR_HOME_START_TIMEOUT (서보드라이버에 Homming start 명령을 내렸으나 지정된 시간 내에  Homming이 시작되지 않는 경우)";
                    }

                case -21071:
                    {
                        return "eaERR_HOME_COMPT_FAIL (Servo driver의 Homing 작업을 완료하는 과정에서 에러가 발생함)";
                    }

                case -21072:
                    {
                        return "eaERR_HOME_TPROBE_NOT_TRIGGERED (101번 이상의 원점복귀 모드를 수행할 때 Touch Probe가 정상적으로 Trigger되지 않은 경우.)";
                    }

                case -21080:
                    {
                        return "eaERR_HOME_STEP_TIMEOUT0 (Touch Probe 셋팅이 제한시간내에 완료되지 않은 경우)";
                    }

                case -21099:
                    {
                        return "eaERR_HOME_STEP_TIMEOUT19 (Touch Probe 셋팅이 제한시간내에 완료되지 않은 경우)";
                    }

                // Codes -21110 to -21150 cover full list-motion and PT-motion command queues, a
                // PT-motion map that was not begun, and a feature the current process-data mapping
                // does not support.
                case -21110:
                    {
                        return "eaERR_LM_QUE_FULL (리스트모션의 커맨드 큐가 꽉차서 커맨드를 등록하지 못한 경우)";
                    }

                case -21130:
                    {
                        return "eaERR_PTM_QUE_FULL (PT모션의 커맨드 큐가 꽉차서 커맨드를 등록하지 못한 경우.)";
                    }

                case -21131:
                    {
                        return "eaERR_PTM_MAP_DISABLED (PT모션 맵이 Begin(ecmLmCtl_Begin() 함수를 통해서 실행됨)되지 않은 상태에서 PT모션 관련 함수들을 실행한 경우.)";
                    }

                case -21150:
                    {
                        return "eaERR_INAVLID_PDO_MAP (현재의 PDO Mapping에서 지원되지 않는 기능을 사용하려고 하는 경우)";
                    }

                // Codes -50001 to -50022 are software-master errors. -50001 to -50004 overlap
                // numerically with cEIP codes that mean something else, so only the device type
                // chosen in GetErrorString decides which text is returned.
                case -50001:
                    {
                        return "secERR_NULL_FILENAME (파일 메모리 포인터가 NULL 인 경우)";
                    }

                case -50002:
                    {
                        return "secERR_NULL_ECATMAINTASK (EcatCheckProc 쓰레드 생성 실패한 경우)";
                    }

                case -50003:
                    {
                        return "secERR_NULL_ECATCHECKPROC (EcatCheckProc 쓰레드 생성 실패한 경우)";
                    }

                case -50004:
                    {
                        return "secERR_NONE_NETADAPTER\t(Network Adapter가 발견되지 않은 경우)";
                    }

                case -50005:
                    {
                        return "secERR_NOT_OP_ALLSLAVE\t(일부 또는 전체 Slave가 OP 상태에 있지 않는 경우)";
                    }

                case -50006:
                    {
                        return "secERR_NULL_BUFFER\t(버퍼가 NULL인 경우)";
                    }

                case -50007:
                    {
                        return "secERR_EEPROM_READ\t(EEPROM Read 실패한 경우)";
                    }

                case -50008:
                    {
                        return "secERR_EEPROM_WRITE (EEPROM Write 실패한 경우)";
                    }

                case -50009:
                    {
                        return "secERR_EEPROM_FILE\t(EEPROM File 읽기가 실패한 경우)";
                    }

                case -50010:
                    {
                        return "secERR_INVALID_EEPROM_RW_MODE\t 지원되지 않는 EEPROM Read/Write Mode 요청시)";
                    }

                case -50011:
                    {
                        return "secERR_OVERSIZE_FIRMWARE (펌웨어 크기가 너무 큰 경우)";
                    }

                case -50012:
                    {
                        return "secERR_FOE_WRITE (FOE Write 실패한 경우)";
                    }

                case -50013:
                    {
                        return "secERR_FIRMWARE_FILE (Firmware 파일 읽기가 실패한 경우)";
                    }

                case -50014:
                    {
                        return "secERR_TIMEOUT_BOOTMODE (BOOT 모드로 요청에 대해 Timeout된 경우)";
                    }

                case -50015:
                    {
                        return "secERR_SDO_READ (SDO Read 실패시)";
                    }

                case -50016:
                    {
                        return "secERR_SDO_READ_TIMEOUT (SDO Read Timeout)";
                    }

                case -50017:
                    {
                        return "secERR_SDO_WRITE (SDO Write 실패시)";
                    }

                case -50018:
                    {
                        return "secERR_SDO_WRITE_TIMEOUT (SDO Write Timeout)";
                    }

                case -50019:
                    {
                        return "secERR_NOT_SUPPORTED_DEVICE (지원되지 않는 Device)";
                    }

                // Codes -50020 to -50022 cover network scan requests, scan timeouts, and a scan
                // result that does not match the configuration file.
                case -50020:
                    {
                        return "secERR_NET_CMD_SCAN (Scan Request 실패시)";
                    }

                case -50021:
                    {
                        return "secERR_NET_CMD_SCAN_TIMEOUT (Scan Response Timeout)";
                    }

                case -50022:
                    {
                        return "secERR_SLV_CONFIG_CHANGED (Scan 한 Slave와 Configuration 파일의 정보가 일치하지 않는 경우)";
                    }

                default:
                    {
                        // Codes not listed, including zero and positive values, get this generic
                        // text, which differs in capitalization from the NEMO fallback.
                        return "UnKnown ErrorCode";
                    }
            }
        }

        /// <summary>
        /// 에러 스트링 반환
        /// </summary>
        /// <param name="errorCode">에러 코드</param>
        /// <returns>에러 스트링</returns>
        public static string GetErrorString_CNet(int errorCode)
        {
            // Codes are matched directly and return only symbolic names with no explanation, so
            // the text is useful mainly for matching against library documentation.
            switch (errorCode)
            {
                // Codes -10000 to -10007 cover device load and unload, slave information, global
                // and user channel maps, and dialog setup.
                case -10000:
                    {
                        return "cmnERR_GN_LOAD_DEVICE_FAIL";
                    }

                case -10001:
                    {
                        return "cmnERR_GN_UNLOAD_DEVICE_FAIL";
                    }

                case -10002:
                    {
                        return "cmnERR_GET_SLAVE_INFO_FAIL";
                    }

                case -10003:
                    {
                        return "cmnERR_GET_SLAVE_INFO_ALL_FAIL";
                    }

                case -10004:
                    {
                        return "cmnERR_GET_GLOBAL_CHANNEL_MAP_FAIL";
                    }

                case -10005:
                    {
                        return "cmnERR_GN_GET_GLOBAL_CHANNEL_MAP_FAIL";
                    }

                case -10006:
                    {
                        return "cmnERR_GN_PUT_USER_CHANNEL_MAP_FAIL";
                    }

                case -10007:
                    {
                        return "cmnERR_GN_DLG_SETUP_FAIL";
                    }

                // Codes -10008 to -10019 are failed single and multi-point reads and writes of
                // digital inputs and outputs, first local and then remote.
                case -10008:
                    {
                        return "cmnERR_LOCAL_DI_GET_ONE_FAIL";
                    }

                case -10009:
                    {
                        return "cmnERR_LOCAL_DI_GET_MULTI_FAIL";
                    }

                case -10010:
                    {
                        return "cmnERR_LOCAL_DO_PUT_ONE_FAIL";
                    }

                case -10011:
                    {
                        return "cmnERR_LOCAL_DO_PUT_MULTI_FAIL";
                    }

                case -10012:
                    {
                        return "cmnERR_LOCAL_DO_GET_ONE_FAIL";
                    }

                case -10013:
                    {
                        return "cmnERR_LOCAL_DO_GET_MULTI_FAIL";
                    }

                case -10014:
                    {
                        return "cmnERR_DI_GET_ONE_FAIL";
                    }

                case -10015:
                    {
                        return "cmnERR_DI_GET_MULTI_FAIL";
                    }

                case -10016:
                    {
                        return "cmnERR_DO_PUT_ONE_FAIL";
                    }

                case -10017:
                    {
                        return "cmnERR_DO_PUT_MULTI_FAIL";
                    }

                case -10018:
                    {
                        return "cmnERR_DO_GET_ONE_FAIL";
                    }

                case -10019:
                    {
                        return "cmnERR_DO_GET_MULTI_FAIL";
                    }

                // Codes -10020 to -10027 cover ring start, reset and stop, device reset and reset
                // check, and reading the communication status or speed.
                case -10020:
                    {
                        return "cmnERR_GN_START_RING_ALL_FAIL";
                    }

                case -10021:
                    {
                        return "cmnERR_GN_START_RING_FAIL";
                    }

                case -10022:
                    {
                        return "cmnERR_GN_RESET_RING_FAIL";
                    }

                case -10023:
                    {
                        return "cmnERR_GN_STOP_RING_FAIL";
                    }

                case -10024:
                    {
                        return "cmnERR_GN_RESET_DEVICE_FAIL";
                    }

                case -10025:
                    {
                        return "cmnERR_GN_ISRESET_DEVICE_FAIL";
                    }

                case -10026:
                    {
                        return "cmnERR_GN_GET_COM_STATUS_FAIL";
                    }

                case -10027:
                    {
                        return "cmmERR_GN_GET_COM_SPEED_FAIL";
                    }

                // -9000 sits among the -100xx codes and is the only code in this table outside the
                // -10000 to -10031 range.
                case -9000:
                    {
                        return "cmnERR_GN_RELOAD_DEVICE_FAIL";
                    }

                // Codes -10028 to -10031 cover setting the communication speed and getting dialog
                // messages: last message, no more messages, and a buffer that is too small.
                case -10028:
                    {
                        return "cmnERR_GN_SET_COM_SPEED";
                    }

                case -10029:
                    {
                        return "cmnERR_GN_DLG_GET_LAST_MESSAGE_FAIL";
                    }

                case -10030:
                    {
                        return "cmnERR_GN_DLG_GET_NO_MORE_MESSAGE_FAIL";
                    }

                case -10031:
                    {
                        return "cmnERR_GN_DLG_GET_BUFFER_SMALL_FAIL";
                    }

                default:
                    {
                        // Codes not listed, including zero and positive values, return the same
                        // fallback text as the cEIP table's default.
                        return "Unknown ErrorCode";
                    }
            }
        }
    }
}
