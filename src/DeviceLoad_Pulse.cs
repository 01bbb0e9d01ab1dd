/*
 * Initialises the pulse-motion driver, registers one device per motion card together with the
 * digital I/O paired with it, adds an aggregate device spanning all axes, and can register
 * standalone digital cards. DeviceLoad calls cmmGnDeviceLoad and, if that succeeds, fills two
 * enumeration structs that MotionLoad and DioLoad both read. Devices are appended in order: motion
 * cards, then the aggregate entry, then standalone digital cards. Load failures become entries in
 * ZalmeRex.devLoadErrorList. A load that finds axes sets isDioLoaded, which makes later
 * DeviceLoad_Daq runs skip SD4 and CP4 modules.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElvaVia.CMM;
using ElvaVia.IO;

namespace ElvaVia
{
	public class DeviceLoad_Pulse
	{
		#region "Constructor"

		private static readonly Lazy<DeviceLoad_Pulse> instance = new Lazy<DeviceLoad_Pulse>(() => new DeviceLoad_Pulse());

		public static DeviceLoad_Pulse T
		{
			get { return instance.Value; }
		}

		#endregion
		#region "Attributes"

		/// <summary>
		/// Set by each native call in DeviceLoad; only the cmmGnDeviceLoad result is checked, and
		/// it decides whether enumeration runs.
		/// </summary>
		private int errorCode = 0;

		#endregion
		#region "Methods"

		internal void DeviceLoad()
		{
			AppState.loadingDeviceType = DevType.PCI_Pulse;

            // Both structs stay as constructed when cmmGnDeviceLoad fails, because enumeration is
            // skipped.
            SafeNativeMethods.TMotDevEnum TMotDevEnum = new SafeNativeMethods.TMotDevEnum();
            SafeNativeMethods.TDioDevEnum TDioDevEnum = new SafeNativeMethods.TDioDevEnum();

            int numAxes = 0;

            try
            {
				// isDeviceReset is passed through to the driver; numAxes receives the axis count
				// that the aggregate device later spans.
				errorCode = SafeNativeMethods.cmmGnDeviceLoad(ZalmeRex.DeviceLoadOption.isDeviceReset, ref numAxes);
			    Log.Add(new LogInfo(AppState.loadingDeviceType, "cmmGnDeviceLoad", string.Format("isResetDevice = {0}. numAxes = {1}", ZalmeRex.DeviceLoadOption.isDeviceReset, numAxes), errorCode, LogLevel.CMD));

                if (errorCode == 0)
                {
					errorCode = SafeNativeMethods.cmmAdvEnumMotDevices(ref TMotDevEnum);
				    Log.Add(new LogInfo(AppState.loadingDeviceType, "cmmAdvEnumMotDevices", errorCode, LogLevel.CMD));
				    errorCode = SafeNativeMethods.cmmAdvEnumDioDevices(ref TDioDevEnum);
				    Log.Add(new LogInfo(AppState.loadingDeviceType, "cmmAdvEnumDioDevices", errorCode, LogLevel.CMD));
                }
            }
            catch (BadImageFormatException)
            {
                ZalmeRex.devLoadErrorList.Add(new DeviceLoadError(AppState.loadingDeviceType.ToString(), DevLoadErrorEnum.OS_NOT_MATCH, string.Empty));
                return;
            }
            catch (DllNotFoundException)
            {
				// The missing library is reported by a fixed file name rather than a platform
				// lookup.
				ZalmeRex.devLoadErrorList.Add(new DeviceLoadError(AppState.loadingDeviceType.ToString(), DevLoadErrorEnum.DLL_NOT_FOUND, "Cmmsdk.dll") { devName = AppState.loadingDeviceType.ToString() });
				return;
			}
			catch (Exception ex)
			{
				ZalmeRex.devLoadErrorList.Add(new DeviceLoadError(AppState.loadingDeviceType.ToString(), DevLoadErrorEnum.EXCEPTION, ex.ToString()));
				return;
			}

            // Zero axes logs an error and registers nothing, and isDioLoaded keeps its previous
            // value.
            if (numAxes == 0)
            {
				Log.Add(new LogInfo(AppState.loadingDeviceType, "DeviceLoad", "Axis is nothing", LogLevel.ERROR));
            }
            else
            {
				MotionLoad(TMotDevEnum, TDioDevEnum);

				// The instance is devices.Count before the Add below, so it equals this entry's
				// own index in ZalmeRex.devices, e.g. 2 when the list held two motion cards.
				Info_Dev_Pulse inf = new Info_Dev_Pulse("Pulse_ALL", DevType.PCI_Pulse_ALL, ZalmeRex.devices.Count);		

				// A single motion group covers all numAxes axes starting from axis 0.
				inf.motionList.Add(new Info_Mot_Pulse(inf, numAxes, 0));
				inf.GetVersion();

				ZalmeRex.devices.Add(inf);

				// The aggregate has no digital groups, so adding it first doesn't shift the
				// running DI and DO indices that DioLoad computes.
				DioLoad(TMotDevEnum, TDioDevEnum);
				// Set whenever axes were found, whether or not DioLoad added any device.
				ZalmeRex.DeviceLoadOption.isDioLoaded = true;

				Log.Add(new LogInfo(AppState.loadingDeviceType, "DeviceLoad", LogLevel.CMD));
			}
		}
		
		/// <summary>
		/// Registers each motion card as a device whose instance is its enumeration index, with its
		/// motion group and the DI and DO groups of the digital entry paired with it.
		/// </summary>
		private void MotionLoad(SafeNativeMethods.TMotDevEnum TMotDevEnum, SafeNativeMethods.TDioDevEnum TDioDevEnum)
		{
			string name = String.Empty;

			for (int i = 0; i < TMotDevEnum.numDevs; i++)
			{
                // A motion card missing from moduleList is named by its device ID instead.
                string[] module_split = List.moduleList.Find(x => x[0].Contains(TMotDevEnum.Dev[i].deviceID.ToString("X")));
                
				// e.g. card 1 with no moduleList row and device ID 1440 is named "[1] 5A0".
				Info_Dev_Pulse inf = new Info_Dev_Pulse(string.Format("[{0}] {1}", i, module_split != null ? module_split[1] : TMotDevEnum.Dev[i].deviceID.ToString("X")), AppState.loadingDeviceType, i);

				ZalmeRex.devices.Add(inf);
				inf.GetVersion();
				// The motion group spans the card's own numAxes, starting at its iniAxis.
				inf.motionList.Add(new Info_Mot_Pulse(inf, TMotDevEnum.Dev[i].numAxes, TMotDevEnum.Dev[i].iniAxis));

				int diDevIndex = 0;
				// diDevIndex becomes the index of the first entry flagged bMotionDevice, or
				// numDevs if none is. Card i then reads entry i + diDevIndex, so the flagged
				// entries must be contiguous and in motion-card order; e.g. with one standalone
				// entry first, card 0 reads entry 1 and card 1 reads entry 2.
				for (diDevIndex = 0; diDevIndex < TDioDevEnum.numDevs; diDevIndex++) if (TDioDevEnum.Dev[diDevIndex].bMotionDevice) {break;}

				if (TDioDevEnum.Dev[i + diDevIndex].diNum != 0)
				{
                    // The label is inferred from the input count: 32 gives TM403, 16 gives TM404,
                    // and any other count gives a generic label; name is reassigned before each
                    // use.
                    switch (TDioDevEnum.Dev[i + diDevIndex].diNum)
                    {
                        case 32 :
                            name = "WELREDEX-TM403";
                            break;

                        case 16 :
                            name = "WELREDEX-TM404";
                            break;

                        default :
                            name = string.Format("[{0}] Digital In", i);
                            break;
                    }

                    // Running DI index over all devices, taken after this card was added but
                    // before it has any DI group.
                    int indexOnIoType = ZalmeRex.devices.Sum(x => x.diList.Count);

					// Motion-card groups carry the card name as parentName plus HasParent and
					// IsPulse, and leave devType and indexOnDeviceIoType unset.
					DevInfo_IO devInfo = new DevInfo_IO(inf, TDioDevEnum.Dev[i + diDevIndex].diNum, TDioDevEnum.Dev[i + diDevIndex].diIniChan, Item.IoType.DI)
                                             {
                                                indexOnIoType = indexOnIoType, 
                                                Name = name,
                                                parentName = inf.Name,
                                                ioProperty = IoProperty.HasParent | IoProperty.IsPulse
                                             };

					inf.diList.Add(devInfo);
				}

				if (TDioDevEnum.Dev[i + diDevIndex].doNum != 0)
				{
                    // For outputs, 32 gives TM402 and 16 gives TM404.
                    switch (TDioDevEnum.Dev[i + diDevIndex].doNum)
                    {
                        case 32 :
                            name = "WELREDEX-TM402";
                            break;

                        case 16:
                            name = "WELREDEX-TM404";
                            break;

                        default:
                            name = string.Format("[{0}] Digital Out", i);
                            break;
                    }

                    int indexOnIoType = ZalmeRex.devices.Sum(x => x.doList.Count);

					DevInfo_IO devInfo = new DevInfo_IO(inf, TDioDevEnum.Dev[i + diDevIndex].doNum, TDioDevEnum.Dev[i + diDevIndex].doIniChan, Item.IoType.DO)
                                             {
                                                indexOnIoType = indexOnIoType, 
                                                Name = name,
                                                parentName = inf.Name,
                                                ioProperty = IoProperty.HasParent | IoProperty.IsPulse
                                             };

					inf.doList.Add(devInfo);
				}
			}
		}

		private void DioLoad(SafeNativeMethods.TMotDevEnum TMotDevEnum, SafeNativeMethods.TDioDevEnum TDioDevEnum)
		{
			// Standalone digital cards are loaded only when the option is on and the digital list
			// has more entries than the motion list.
			if (!ZalmeRex.DeviceLoadOption.isDioDevLoadOnPulse) return;
			if (TDioDevEnum.numDevs == TMotDevEnum.numDevs) return;

			// Reads entries 0 through numDioDev-1, which assumes standalone cards come before the
			// motion-paired entries that MotionLoad reads. Instances start one past the
			// motion-card count, e.g. 2 motion and 5 digital entries give 3 cards at instances 3,
			// 4 and 5.
			int numDioDev = TDioDevEnum.numDevs - TMotDevEnum.numDevs;
			for (int i = 0; i < numDioDev; i++)
			{
				string[] module_split = List.moduleList.Find(x => x[0].Contains(TDioDevEnum.Dev[i].deviceID.ToString("X")));
				string DevName = module_split != null ? module_split[1] : TDioDevEnum.Dev[i].deviceID.ToString("X");

				Info_Dev_Pulse inf = new Info_Dev_Pulse(DevName, AppState.loadingDeviceType, i + TMotDevEnum.numDevs + 1);

				ZalmeRex.devices.Add(inf);
				inf.GetVersion();

				if (TDioDevEnum.Dev[i].diNum != 0)
				{
				    int indexOnIoType = ZalmeRex.devices.Sum(x => x.diList.Count);
					// Unlike motion-card groups, these carry devType and indexOnDeviceIoType,
					// which is 0, but no parentName or ioProperty.
					DevInfo_IO devInfo = new DevInfo_IO(inf, TDioDevEnum.Dev[i].diNum, TDioDevEnum.Dev[i].diIniChan, Item.IoType.DI)
                                             {
                                                 indexOnIoType = indexOnIoType,
												 indexOnDeviceIoType = inf.diList.Count,
												 devType = AppState.loadingDeviceType,
                                                 Name = string.Format("[{0}] Digital In", i),
                                             };

					inf.diList.Add(devInfo);
				}

				if (TDioDevEnum.Dev[i].doNum != 0)
				{
				    int indexOnIoType = ZalmeRex.devices.Sum(x => x.doList.Count);
					DevInfo_IO devInfo = new DevInfo_IO(inf, TDioDevEnum.Dev[i].doNum, TDioDevEnum.Dev[i].doIniChan, Item.IoType.DO)
                                             {
                                                 indexOnIoType = indexOnIoType,
												 indexOnDeviceIoType = inf.doList.Count,
												 devType = AppState.loadingDeviceType,
                                                 Name = string.Format("[{0}] Digital Out", i),
                                             };

					inf.doList.Add(devInfo);
				}
			}
		}

		#endregion
	}
}
