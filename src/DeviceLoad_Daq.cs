/*
 * Discovers the data-acquisition cards of one driver family and registers each one as a device
 * with its digital, analog, counter and pulse-generator channel groups. DeviceLoad first asks that
 * family's native library for the card list. If the library fails to load, it records the failure
 * in ZalmeRex.devLoadErrorList and returns early. Each listed card is then matched to a row of
 * List.moduleList by its hexadecimal subsystem ID, filtered, opened, tagged with IoProperty flags
 * from its module name, and appended to ZalmeRex.devices. AppState.loadingDeviceType holds the
 * family being loaded, while the local devType is narrowed for each card.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElvaVia.CPSD;
using ElvaVia.LX;
using ElvaVia.DX;
using ElvaVia.Daq;
using ElvaVia.IO;

namespace ElvaVia
{
	/// <summary>
	/// Exposes one shared loader through T; Lazy creates it on the first access to T, thread-safely
	/// by default.
	/// </summary>
	public class DeviceLoad_Daq
	{
		#region "Constructor"

		private static readonly Lazy<DeviceLoad_Daq> instance = new Lazy<DeviceLoad_Daq>(() => new DeviceLoad_Daq());

		public static DeviceLoad_Daq T
		{
			get { return instance.Value; }
		}

		#endregion
		#region "Attributes"

		/// <summary>
		/// Holds the return code of the latest native call; this class writes it to the log but
		/// never compares it, so the card loop depends only on nNumDev.
		/// </summary>
		private int errorCode = 0;

		#endregion
		#region "Methods"

		/// <summary>
		/// devType picks the driver family: only DAQ_SD, DAQ_LX and DAQ_DX have an enumeration
		/// branch, and any other value leaves devList as constructed.
		/// </summary>
		public void DeviceLoad(DevType devType)
		{
			AppState.loadingDeviceType = devType;

            // For DAQ_DX this keeps the single handle from DX_GnLoadDevice; the card loop
            // overwrites it only in the SD and LX branches, so every DX card is given that same
            // handle.
            IntPtr deviceHandle = IntPtr.Zero;
            DaqDevList devList = new DaqDevList();

            try
            {
				switch (devType)
                {
					case DevType.DAQ_SD:
					    errorCode = CPSD.SafeNativeMethods.WELREDEX_GetAvailDevList(ref devList);
					    Log.Add(new LogInfo(AppState.loadingDeviceType, "WELREDEX_GetAvailDevList", errorCode, LogLevel.CMD));
	                    break;
					case DevType.DAQ_LX:
					    errorCode = LX.SafeNativeMethods.COMILX_GetAvailDevList(ref devList);
					    Log.Add(new LogInfo(AppState.loadingDeviceType, "COMILX_GetAvailDevList", errorCode, LogLevel.CMD));
	                    break;
					case DevType.DAQ_DX:
					    int numDevices = 0;
					    // DX has no list call, so the count and handle come first and the struct
					    // list is assembled here, one DX_GnGetDevInfo call per array slot on the
					    // same handle.
					    errorCode = DX.SafeNativeMethods.DX_GnLoadDevice(ref numDevices, ref deviceHandle);
					    Log.Add(new LogInfo(AppState.loadingDeviceType, "DX_GnLoadDevice", string.Format("numDevices = {0}, deviceHandle = {1}",numDevices,deviceHandle), errorCode, LogLevel.CMD));

						DaqDevInfo[] devInfo = new DaqDevInfo[numDevices];
						for (int i =0; i<numDevices; i++)
						{
							errorCode = DX.SafeNativeMethods.DX_GnGetDevInfo(deviceHandle, ref devInfo[i]);
					    	Log.Add(new LogInfo(AppState.loadingDeviceType, "DX_GnGetDevInfo", string.Format("deviceHandle = {0}", deviceHandle), errorCode, LogLevel.CMD));
						}

						// The count is narrowed to ushort to fit nNumDev, while the array keeps
						// numDevices entries.
						devList.nNumDev = (ushort)numDevices;
						devList.DevInfo = devInfo;

	                    break;
                }
            }
            catch (BadImageFormatException)
            {
                // A BadImageFormatException from a native call signals a library built for a
                // different process bitness, which is reported as OS_NOT_MATCH.
                ZalmeRex.devLoadErrorList.Add(new DeviceLoadError(AppState.loadingDeviceType.ToString(),DevLoadErrorEnum.OS_NOT_MATCH,string.Empty));
                return;
            }
            catch (DllNotFoundException)
            {
				// The missing library is reported by the platform name registered for the family
				// being loaded.
				Platform platform = PlatformInfo.t.dicPlatform[AppState.loadingDeviceType];
				ZalmeRex.devLoadErrorList.Add(new DeviceLoadError(AppState.loadingDeviceType.ToString(), DevLoadErrorEnum.DLL_NOT_FOUND, platform.Name) {devName = AppState.loadingDeviceType.ToString()});
                return;
            }
			catch (Exception ex)
			{
				ZalmeRex.devLoadErrorList.Add(new DeviceLoadError(AppState.loadingDeviceType.ToString(), DevLoadErrorEnum.EXCEPTION, ex.ToString()));
				return;
			}

			// With no cards the method returns before the final DeviceLoad log entry.
			if (devList.nNumDev == 0)
				return;

			for (int i = 0; i < devList.nNumDev; i++)
			{
				// Each card starts from the loaded type; the switch below refines it per card.
				devType = AppState.loadingDeviceType;
                // Matches the first row whose first column contains the subsystem ID in uppercase
                // hex without leading zeros, e.g. ID 4660 gives "1234"; column 1 is the module
                // name and column 2 the family name. Because Contains matches substrings, a short
                // ID can match a longer entry.
                string[] module_split = List.moduleList.Find(x => x[0].Contains(devList.DevInfo[i].wSubSysID.ToString("X")));

	            if (module_split == null)
	                continue;

				// Rows whose family column is PCI_Pulse are left to DeviceLoad_Pulse.
				if (module_split[2].Equals(DevType.PCI_Pulse.ToString()))
	                continue;

				// DeviceLoad_Pulse sets isDioLoaded after registering its digital I/O; while it is
				// set, modules named with SD4 or CP4 are skipped, so this only affects loads that
				// run after the pulse load.
				if (ZalmeRex.DeviceLoadOption.isDioLoaded && (module_split[1].Contains("SD4") || module_split[1].Contains("CP4")))
	                continue;

				// Display name such as "[0] WELREDEX-SD301"; the digital-usage branch further down
				// picks its driver call by this string.
				string name = string.Format("[{0}] {1}",devList.DevInfo[i].nInstance, module_split[1]);

				IoProperty ioProperty = IoProperty.NONE;

				switch (devType)
				{
					case DevType.DAQ_SD:
						// Opens the card by subsystem ID and instance; this call returns a handle,
						// so the errorCode logged with it is still the enumeration result.
						deviceHandle = CPSD.SafeNativeMethods.WELREDEX_LoadDevice(devList.DevInfo[i].wSubSysID, (int) devList.DevInfo[i].nInstance);
					    Log.Add(new LogInfo(AppState.loadingDeviceType, "WELREDEX_LoadDevice", string.Format("SubSysID = {0}. Instance = {1}", devList.DevInfo[i].wSubSysID, devList.DevInfo[i].nInstance), errorCode, LogLevel.CMD));

						// Reads the two characters after the first '-' in the module name, e.g.
						// "WELREDEX-CP401" gives "CP", which selects DAQ_CP. A name with fewer
						// than two characters after the dash throws ArgumentOutOfRangeException
						// here, outside the try block.
						devType = module_split[1].Substring(module_split[1].IndexOf('-') + 1, 2) == "CP" ? DevType.DAQ_CP : devType;
						// Exactly one of IsCP or IsSD marks the refined family; the switches below
						// only OR in feature flags by exact module name, so an unlisted name keeps
						// just that family flag.
						ioProperty = devType == DevType.DAQ_CP ? (IoProperty.IsCP) : (IoProperty.IsSD);

						switch (module_split[1])
						{
							case "WELREDEX-CP401":
							case "WELREDEX-SD301":
							case "WELREDEX-SD403":
							case "WELREDEX-SD502":
								// DioUsage makes the DI and DO groups each span the sum of both
								// channel counts.
								ioProperty |= IoProperty.DioUsage;
								break;
						}

						switch (module_split[1])
						{
							case "WELREDEX-CP101":
							case "WELREDEX-CP201":
							case "WELREDEX-SD101":
							case "WELREDEX-SD201":
								ioProperty |= IoProperty.AioRange | IoProperty.AioScan | IoProperty.AioDigit | IoProperty.AioVolt;
								break;
						}

						// Each module name gets at most one counter flag: 8254 for three CP
						// models, 32-bit for five SD models, and encoder for SD501.
						switch (module_split[1])
						{
							case "WELREDEX-CP101":
							case "WELREDEX-CP201":
							case "WELREDEX-CP501":
								ioProperty |= IoProperty.Counter_8254;
								break;
						}

						switch (module_split[1])
						{
							case "WELREDEX-SD101":
							case "WELREDEX-SD102":
							case "WELREDEX-SD103":
							case "WELREDEX-SD201":
							case "WELREDEX-SD301":
								ioProperty |= IoProperty.Counter_32bit;
								break;
							case "WELREDEX-SD501":
								ioProperty |= IoProperty.Counter_Enc;
								break;
						}

						break;

					case DevType.DAQ_LX:
						// Column 2 must be exactly the DAQ_LX name, or the card is skipped;
						// Enum.Parse throws ArgumentException for a value that isn't a DevType
						// member, and this runs outside the try block.
						if (((DevType)Enum.Parse(typeof(DevType), module_split[2])) != devType)
							continue;

						deviceHandle = LX.SafeNativeMethods.COMILX_LoadDevice(devList.DevInfo[i].wSubSysID, (int) devList.DevInfo[i].nInstance);
					    Log.Add(new LogInfo(AppState.loadingDeviceType, "COMILX_LoadDevice", string.Format("SubSysID = {0}. Instance = {1}", devList.DevInfo[i].wSubSysID, devList.DevInfo[i].nInstance), errorCode, LogLevel.CMD));

						// The three characters after the first dash pick the model, e.g. "X-LX101"
						// gives "LX1" and DAQ_LX1; any other text gives DAQ_LX2.
						devType = module_split[1].Substring(module_split[1].IndexOf('-') + 1, 3) == "LX1" ? DevType.DAQ_LX1 : DevType.DAQ_LX2;
						ioProperty = devType == DevType.DAQ_LX1 ? (IoProperty.IsLX1) : (IoProperty.IsLX2);
						// Every LX card gets the digital-usage and analog range and scan flags;
						// only LX1 also gets digit and volt.
						ioProperty |= IoProperty.DioUsage | IoProperty.AioRange | IoProperty.AioScan;

						if (ioProperty.HasFlag(IoProperty.IsLX1))
						    ioProperty |= (IoProperty.AioDigit | IoProperty.AioVolt);
					    break;
				}

				// The device is typed with the loaded family, not the refined devType, which is
				// stored only on its channel groups; the instance number comes from the card's
				// nInstance.
				Info_Dev inf = new Info_Dev_Default(name, AppState.loadingDeviceType, (int) devList.DevInfo[i].nInstance);

				// The device is added before its channel groups are built, so the Sum over
				// ZalmeRex.devices already includes it. Its own lists are still empty at that
				// point, so the sum equals the channel-group count of earlier devices.
				ZalmeRex.devices.Add(inf);
				inf.deviceHandle = deviceHandle;
				inf.GetVersion();

				if (devList.DevInfo[i].nNumDiChan != 0)
				{
				    // With DioUsage, e.g. 16 DI and 16 DO channels give a 32-channel DI group, and
				    // the DO group below gets the same 32.
				    int numDi = ioProperty.HasFlag(IoProperty.DioUsage) ? (int) devList.DevInfo[i].nNumDiChan + (int) devList.DevInfo[i].nNumDoChan : (int) devList.DevInfo[i].nNumDiChan;
					// indexOnDeviceIoType is always 0 here, since a device gets at most one group
					// of each I/O type in this loop.
					DevInfo_IO devInfo = new DevInfo_IO(inf, numDi, 0, Item.IoType.DI)
                                             {
                                                 devType = devType,
												 indexOnIoType = ZalmeRex.devices.Sum(x => x.diList.Count),
                                                 indexOnDeviceIoType = inf.diList.Count,
                                                 hDevice = deviceHandle,
                                                 Name = name,
                                                 ioProperty = ioProperty
                                             };

					inf.diList.Add(devInfo);
				}

				if (devList.DevInfo[i].nNumDoChan != 0)
				{
				    int numDo = ioProperty.HasFlag(IoProperty.DioUsage) ? (int) devList.DevInfo[i].nNumDiChan + (int) devList.DevInfo[i].nNumDoChan : (int) devList.DevInfo[i].nNumDoChan;
					DevInfo_IO devInfo = new DevInfo_IO(inf, numDo, 0, Item.IoType.DO)
                                             {
                                                 devType = devType,
                                                 indexOnIoType = ZalmeRex.devices.Sum(x => x.doList.Count),
                                                 indexOnDeviceIoType = inf.doList.Count,
                                                 hDevice = deviceHandle,
                                                 Name = name,
                                                 ioProperty = ioProperty
                                             };

                    inf.doList.Add(devInfo);

				    // The usage value is read and logged only; it is not stored on the device. The
				    // driver family is chosen by the display name, and any name without "LX" or
				    // "DX" falls through to the WELREDEX call.
				    if (ioProperty.HasFlag(IoProperty.DioUsage))
				    {
				        // usage starts at 0, which is the logged value if DX_DioGetUsage leaves it
				        // unchanged.
				        int usage = 0;
				        if (name.Contains("LX"))
				        {
				            usage = LX.SafeNativeMethods.COMILX_DIO_GetUsage(deviceHandle);
						    Log.Add(new LogInfo(AppState.loadingDeviceType, "COMILX_DIO_GetUsage", string.Format("deviceHandle = {0}. usage = {1}", deviceHandle, usage), LogLevel.CMD));
				        }
				        else if (name.Contains("DX"))
				        {
				            DX.SafeNativeMethods.DX_DioGetUsage(deviceHandle, ref usage);
						    Log.Add(new LogInfo(AppState.loadingDeviceType, "DX_DioGetUsage", string.Format("deviceHandle = {0}. usage = {1}", deviceHandle, usage), LogLevel.CMD));
				        }
				        else
				        {
				            usage = CPSD.SafeNativeMethods.WELREDEX_DIO_GetUsage(deviceHandle);
						    Log.Add(new LogInfo(AppState.loadingDeviceType, "WELREDEX_DIO_GetUsage", string.Format("deviceHandle = {0}. usage = {1}", deviceHandle, usage), LogLevel.CMD));
				        }
				    }
				}

				if (devList.DevInfo[i].nNumAdChan != 0)
				{
					// Analog, counter and pulse-generator groups use the plain channel counts and
					// leave indexOnDeviceIoType unset.
					DevInfo_IO devInfo = new DevInfo_IO(inf, (int) devList.DevInfo[i].nNumAdChan, 0, Item.IoType.AI)
                                             {
                                                 devType = devType,
                                                 indexOnIoType = ZalmeRex.devices.Sum(x => x.aiList.Count),
                                                 hDevice = deviceHandle,
                                                 Name = name,
												 ioProperty = ioProperty
                                             };

					inf.aiList.Add(devInfo);
				}

				if (devList.DevInfo[i].nNumDaChan != 0)
				{
					DevInfo_IO devInfo = new DevInfo_IO(inf, (int) devList.DevInfo[i].nNumDaChan, 0, Item.IoType.AO)
                                             {
                                                 devType = devType,
                                                 indexOnIoType = ZalmeRex.devices.Sum(x => x.aoList.Count),
                                                 hDevice = deviceHandle,
                                                 Name = name,
												 ioProperty = ioProperty
                                             };

					inf.aoList.Add(devInfo);
				}

				if (devList.DevInfo[i].nNumCntrChan != 0)
				{
					DevInfo_IO devInfo = new DevInfo_IO(inf, (int) devList.DevInfo[i].nNumCntrChan, 0, Item.IoType.COUNTER)
                                             {
                                                 devType = devType,
                                                 indexOnIoType = ZalmeRex.devices.Sum(x => x.cntList.Count),
                                                 hDevice = deviceHandle,
                                                 Name = name,
												 ioProperty = ioProperty
                                             };

					inf.cntList.Add(devInfo);
				}

				if (devList.DevInfo[i].nNumPgChan != 0)
				{
					DevInfo_IO devInfo = new DevInfo_IO(inf, (int) devList.DevInfo[i].nNumPgChan, 0, Item.IoType.PG)
                                             {
                                                 devType = devType,
                                                 indexOnIoType = ZalmeRex.devices.Sum(x => x.pgList.Count),
                                                 hDevice = deviceHandle,
                                                 Name = name,
												 ioProperty = ioProperty
                                             };

					inf.pgList.Add(devInfo);
				}
			}


			// Reached whenever the card list was non-empty, even if every card was skipped.
			Log.Add(new LogInfo(AppState.loadingDeviceType, "DeviceLoad", LogLevel.CMD));
		}

		#endregion
	}
}
