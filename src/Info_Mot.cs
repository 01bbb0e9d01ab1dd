/*
 * Serves as the common base for motion modules. It holds the device reference, axis count and
 * offset, the axis list, default speed arrays and per-index IxSpeedInfo records. It declares
 * abstract Mx move, stop and busy commands on axis arrays, and Ix line, arc, stop and
 * speed-pattern commands on a map index, which concrete modules implement. Protected helpers turn
 * an axes array into a bit mask and store the axes and parameters as comma-joined text.
 * GetIxSlaveInfo inspects the selected axes and sets the CanIx, IsIxSlave, IsSameType and
 * IsSameModule flags plus tempAddr, which SetEcatSlaveIxMode then uses as the target of its SDO
 * write. Helper classes hold monitored-axis and Ix index state and raise change events, and a
 * static table lists module rows.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

using ElvaVia.EtherCAT;

namespace ElvaVia
{
  
  /// <summary>
  /// Abstract class
  /// </summary>
  public abstract class Info_Mot : ID
  {
    /// <summary>
    /// Backing device record for ID and Index below; the constructor sets it and dereferences it at
    /// once for supportMotionFunction, so a null info throws there.
    /// </summary>
    public Info_Dev devInfo;
    ///<summary>
    ///get Device ID in WelredexDevice structure
    ///</summary>
    public new int ID{get{ return devInfo.ID; } }

    ///<summary>
    ///get default index
    ///</summary>
    public new int Index { get{ return devInfo.Index; } }

    ///<summary>
    ///axisCount : Number of axes on the board
    ///</summary>
    public int AxisCount {get{ return axisCount;} }

    ///<summary>
    ///axisOffset : AxisOffset of each module (0,5,10,15)
    ///</summary>
    public int AxisOffset { get { return axisOffset; } }

    /// <summary>
    /// Name : Motion Module Name
    /// </summary>
    public string Name {
      get { return name; } }

    /// <summary>
    /// Is there the exact axis below this module?
    /// </summary>
    public bool HasAxis { get { return axisCount > 0; } }
    
    /// <summary>
    /// The getter and setter both go through _IxIndex. Setting the same value returns early without
    /// an event. A new value is stored first and then passed to Change, so IxIndexChangeEvent
    /// handlers see the updated ixIndex.
    /// </summary>
    public int IxMapIndex
    {
      get { return _IxIndex.ixIndex; }
      set {
        if (_IxIndex.ixIndex == value)
          return;
        _IxIndex.ixIndex = value;
        if (_IxIndex != null)
          _IxIndex.Change(value); 
      }
    }

    public int MxAxesCount { get; set; }

    #region Field
    /// <summary>
    /// Set only by the constructor in this code; HasAxis and MonitorAxis.axisCount start from it.
    /// </summary>
    protected int axisCount = 0;
    private readonly int axisOffset = 0;
    private string name;
    protected int nodeID;
    internal readonly int motionID = 0;
    public MonitorAxis MonitorAxis;
    public IxIndex _IxIndex;
    public int isIxAppVectorSpeed = 0;
    public double[] ixAppMasterSpeed = new double[5];
    public double[] ixAppVectorSpeed = new double[5];
    public int ixAppMasterSpeedMode;
    public int ixAppVectorSpeedMode;
    public int lmIndex = 0;
    public int lmAxisMask = 0;

    /// <summary>
    /// Protected state for derived modules; nothing in this class reads or writes isWaitCompt or
    /// mxIsDone.
    /// </summary>
    protected int isWaitCompt = 0;
    protected int mxIsDone = 0;

    /// <summary>
    /// The indexer reads this list by position, so its order defines axis index 0, 1, 2 and so on.
    /// </summary>
    public List<Info_Axis> axisList = new List<Info_Axis>();
    public Dictionary<int, int> axisToIndex = new Dictionary<int, int>();
    public int errorCode;
    public BitArray posItem;
    public BitArray mioItem;
    
    /// <summary>
    /// The constructor fills keys 0 through 15 with fresh IxSpeedInfo records, so lookups in that
    /// range find an entry without adding one.
    /// </summary>
    public Dictionary<int, IxSpeedInfo> IxSpeed = new Dictionary<int, IxSpeedInfo>();
    /// <summary>
    /// Filled by GetMapMask and the GetMapInfo overloads as comma-joined text of the last axes and
    /// parameter arrays passed in.
    /// </summary>
    protected string mxAxesList = string.Empty;
    protected string mxParamList = string.Empty;

    /// <summary>
    /// Starts true and is changed only by GetIxSlaveInfo; an empty selection or a type mismatch
    /// returns before canIx is touched, so it keeps its previous value.
    /// </summary>
    private bool canIx = true;
    private bool isIxSlave;
    private bool isSameModule;
    private bool isSameType;
    protected string ixAxes = string.Empty;
    protected string ixDist = string.Empty;
    protected int isBlocking = 1;
    public int IsSlaveIxMode = 0;
    public ushort tempAddr = 0;
    
    #endregion
    /// <summary>
    /// Motion Module Constructor
    /// </summary>
    /// <param name="info">Module information</param>
    /// <param name="axisCount">Number of device axes</param>
    /// <param name="axisOffset">Axis offset up to 4 axes</param>
    /// <param name="name">Device name</param>
    /// <param name="nodeID">Node ID</param>
    public Info_Mot(Info_Dev info, int axisCount, int axisOffset = 0, string name = "", int nodeID = 0)
    {
      this.devInfo = info;
      this.axisCount = axisCount;
      this.axisOffset = axisOffset;
      this.name = name;
      MonitorAxis = new MonitorAxis();
      _IxIndex = new IxIndex();
      this.MonitorAxis.axisCount = AxisCount;
      // The initial bit pattern depends on whether the device reports the Torque flag; setting
      // Length to 15 then drops every bit above bit 14 of the 32 built from the int.
      posItem = new BitArray(new int[] { devInfo.supportMotionFunction.HasFlag(SupportMotionFunction.Torque) ? 0x73 : 0x33 });
      posItem.Length = 15;
      // Default speed arrays: slots 0 to 4 hold 100000, 1000000, 1000000, 0 and 0. IxSpeedInfo's
      // indexer maps slots 0 to 4 to workSpeed, accel, decel, Init and end in the same numbering.
      ixAppVectorSpeedMode = 2;
      ixAppVectorSpeed[0] = 100000;
      ixAppVectorSpeed[1] = 1000000;
      ixAppVectorSpeed[2] = 1000000;
      ixAppVectorSpeed[3] = 0;
      ixAppVectorSpeed[4] = 0;
      ixAppMasterSpeed[0] = 100000;
      ixAppMasterSpeed[1] = 1000000;
      ixAppMasterSpeed[2] = 1000000;
      ixAppMasterSpeed[3] = 0;
      ixAppMasterSpeed[4] = 0;
      // Adds keys 0 to 15; Dictionary.Add throws on a repeated key, so this runs only once per
      // instance.
      for( int i = 0; i < 16; i++)
        this.IxSpeed.Add( i, new IxSpeedInfo());
    }


    public abstract bool MxMoveStart(int numAxes, int[] axesList, double[] distList);
    public abstract bool MxMoveToStart(int numAxes, int[] axesList, double[] posList);
    public abstract bool MxVMoveStart(int numAxes, int[] axesList, int[] dirList);
    public abstract bool MxStop(int numAxes, int[] axesList);
    public abstract bool MxStopEmg(int numAxes, int[] axesList);
    public abstract bool MxIsBusy(int numAxes, int[] axesList);
    public Info_Axis this[int index]
    {
      get
      {
        // An index outside 0 to axisList.Count - 1 throws ArgumentException rather than the list's
        // own out-of-range exception.
        if (index < 0 || index >= axisList.Count)
        {
          throw new ArgumentException();
        }
        return axisList[index];
      }
    }

    /// <summary>
    /// Records the axes as text and returns a mask built by summing 1 &lt;&lt; axis. For example,
    /// {0, 1, 3} gives 1 + 2 + 8 = 11 and mxAxesList "0,1,3". Because the bits are summed rather
    /// than ORed, each axis must appear once for the result to be a true mask.
    /// </summary>
    protected int GetMapMask(int[] axesList)
    {
      this.mxAxesList = string.Join<int>(",", axesList);
      return (Enumerable.ToList(axesList)).Sum(x => (1 << x));
    }

    /// <summary>
    /// Same mask as GetMapMask, and it also stores distList as comma-joined text in mxParamList.
    /// For example, axes {1, 2} with distances {10, 5.5} give mask 6, "1,2" and "10,5.5".
    /// </summary>
    protected int GetMapInfo(int numAxes, int[] axesList, double[] distList)
    {
      this.mxAxesList = string.Join<int>(",", axesList);
      this.mxParamList = string.Join<double>(",", distList);
      return (Enumerable.ToList(axesList)).Sum(x => (1 << x));
    }

    /// <summary>
    /// Direction overload: it stores dirList the same way and returns the same axis mask. Pair it
    /// with GetDirMask to get the direction bits for the same axes.
    /// </summary>
    protected int GetMapInfo(int numAxes, int[] axesList, int[] dirList)
    {
      this.mxAxesList = string.Join<int>(",", axesList);
      this.mxParamList = string.Join<int>(",", dirList);
      return (Enumerable.ToList(axesList)).Sum(x => (1 << x));
    }

    /// <summary>
    /// The direction mask that goes with GetMapInfo's axis mask: each plus direction (1) in dirList
    /// sets the bit of its axis, so axes {0, 2} with directions {1, 1} give 1 + 4 = 5.
    /// </summary>
    protected int GetDirMask(int numAxes, int[] axesList, int[] dirList)
    {
      // Reads only the first numAxes entries of both arrays, so each must hold at least numAxes
      // items or the lambda throws. Zero or negative directions leave their bit clear.
      return Enumerable.Range(0, numAxes).Where(i => dirList[i] > 0).Sum(i => 1 << axesList[i]);
    }

    public abstract bool IxMapAxes(int mapIndex, int mapMask, int ixMode, ref int errorCode);
    public abstract bool IxUnMapAxes(int mapIndex, ref int errorCode);
    public abstract bool IxLine(int mapIndex, double[] distList, ref int errorCode);
    public abstract bool IxLineStart(int mapIndex, double[] distList, ref int errorCode);
    public abstract bool IxLineTo(int mapIndex, double[] posList, ref int errorCode);
    public abstract bool IxLineToStart(int mapIndex, double[] posList, ref int errorCode);
    public abstract bool IxArcA(int mapIndex, double XCentOffset, double YCentOffset, double endAngle, ref int errorCode);
    public abstract bool IxArcAStart(int mapIndex, double XCentOffset, double YCentOffset, double endAngle, ref int errorCode);
    public abstract bool IxArcATo(int mapIndex, double XCentPosition, double YCentPosition, double endAngle, ref int errorCode);
    public abstract bool IxArcAToStart(int mapIndex, double XCentPosition, double YCentPosition, double endAngle, ref int errorCode);
    public abstract bool IxArcP(int mapIndex, double XCentOffset, double YCentOffset, double XEndPointDist, double YEndPointDist, int direction, ref int errorCode);
    public abstract bool IxArcPStart(int mapIndex, double XCentOffset, double YCentOffset, double XEndPointDist, double YEndPointDist, int direction, ref int errorCode);
    public abstract bool IxArcPTo(int mapIndex, double XCentPositoin, double YCentPosition, double XEndPosition, double YEndPosition, int direction, ref int errorCode);
    public abstract bool IxArcPToStart(int mapIndex, double XCentPositoin, double YCentPosition, double XEndPosition, double YEndPosition, int direction, ref int errorCode);
    public abstract bool IxArc3P(int mapIndex, double[] P2, double[] P3, double endAngle, ref int errorCode);
    public abstract bool IxArc3PStart(int mapIndex, double[] P2, double[] P3, double endAngle, ref int errorCode);
    public abstract bool IxArc3PTo(int mapIndex, double[] P2, double[] P3, double endAngle, ref int errorCode);
    public abstract bool IxArc3PToStart(int mapIndex, double[] P2, double[] P3, double endAngle, ref int errorCode);
    public abstract bool IxIsBusy(int mapIndex, ref int errorCode);
    public abstract bool IxStop(int mapIndex, int isWaitComplet, ref int errorCode);
    public abstract bool IxStopEmg(int mapIndex, ref int errorCode);
    public abstract bool IxGetSpeedPattern(int mapIndex);
    public abstract bool IxGetSpeedPattern(int mapIndex, ref int isVectorSpeed, ref int speedMode, ref double workSpeed,
      ref double accel, ref double decel, ref double init, ref double end, ref int errorCode);
    public abstract bool IxSetSpeedPattern(int mapIndex);
    public abstract bool IxSetSpeedPattern(int mapIndex, int isVectorSpeed, int speedMode, double workSpeed, 
      double accel, double decel, double init, double end, ref int errorCode);
    public bool  CanIx { get{ return canIx;} }
    public bool  IsIxSlave { get{ return isIxSlave;} }
    public bool  IsSameType { get { return isSameType; } }
    public bool IsSameModule{ get{ return isSameModule;} }
    /// <summary>
    /// Maps the flag to 1 or 0 and writes it by CoE SDO to object 0x2100, subindex 0, on the slave
    /// at tempAddr. tempAddr is set in this class only by GetIxSlaveInfo, so that call should come
    /// first for the write to reach the selected module.
    /// </summary>
    public void SetEcatSlaveIxMode(bool isIxMode)
    {
      IsSlaveIxMode = isIxMode ? 1 : 0;
      EtherCAT_ref.ecSlv_WriteCoeSdo(ID, tempAddr, 0x2100, 0, AppState.isComptAccess, 2, ref IsSlaveIxMode, ref errorCode, LogLevel.CMD);
    }
    /// <summary>
    /// The errorCode parameter shadows the field of the same name, so results go to the caller's
    /// variable. It is written only on failure.
    /// </summary>
    public void GetIxSlaveInfo(ref int errorCode)
    {
      // Works on every axis marked isSelected in the global motion list, not just this module's
      // axisList.
      List<Info_Axis> infoList = ZalmeRex.Motion.axisList.FindAll(x => x.isSelected);
      
      // Both flags are cleared before any check, so an early return leaves them false.
      isSameModule = false;
      isSameType = false;
      if (infoList.Count == 0)
      {
        errorCode = (int)ErrorCode.TYPE_NOT_SAME;
        return;
      }
      // The first selected axis sets the reference kind and address that every other selected axis
      // is compared with.
      isIxSlave = infoList[0] is Info_Axis_EtherCAT_Slave;
      tempAddr = infoList[0].info.physAddr;
      foreach( var info in infoList)
      {
        bool isSlv = info is Info_Axis_EtherCAT_Slave;
        if( isSlv != isIxSlave)
        {
          errorCode = (int)ErrorCode.TYPE_NOT_SAME;
          Log.Add(new LogInfo(devInfo.Name, "GetIxSlaveInfo", string.Format("The type is not the same. They must all be slaves or not all. (netID = {0})", this.ID), errorCode, LogLevel.ERROR));
          return;
        }
      }
      isSameType = true;
      // Non-slave selections need no address check and always allow Ix.
      if( !this.isIxSlave)
      {
        canIx = true;
      }
      else
      {
        // Slave selections must share one physical address. For example, axes at addresses 3, 3
        // and 4 fail at the third axis with MODULE_NOT_SAME, and canIx becomes false.
        foreach (var info in infoList) {
          if( info.info.physAddr != tempAddr)
          {
            canIx = false;
            errorCode = (int)ErrorCode.MODULE_NOT_SAME;
            Log.Add(new LogInfo(devInfo.Name, "GetIxSlaveInfo", string.Format("Check the AxesList, All axis should belong in the same module. "), errorCode, LogLevel.ERROR));
            return;
          }
        }
        this.isSameModule = true;
        // After the address check passes, Ix is allowed only when the first axis's servo type is
        // ETS_MC02P.
        this.canIx = infoList[0].info.servoType == Item.ServoType.ETS_MC02P;
      }
    }
  }

  /// <summary>
  /// Tracks which axes of the current device are visible, as a bit mask, a count and the last
  /// visible index, and raises MonitorAxisChangeEvent when the mask changes.
  /// </summary>
  public class MonitorAxis
  {
    public event EventHandler MonitorAxisChangeEvent;
    public int axisMask = 0;
    public int axisCount = 0;
    public int axisIndex = 0;
    // for MLink#3 Master/Slave Setting
    public int prvAxisMask = 0;
    private int prvAxisCount = 0;
    /// <summary>
    /// Returns without changes when no device, no motion or no motion object exists.
    /// </summary>
    public void MonitorAxisUpdate()
    {
      if (ZalmeRex.Device == null) return;
      if (!ZalmeRex.Device.HasMotion || ZalmeRex.Motion == null) return;
      // Saves the old count and mask before rebuilding, so prvAxisMask holds the previous mask
      // even when no event is raised.
      this.prvAxisCount = this.axisCount;
      this.prvAxisMask = this.axisMask;
      this.axisMask = 0;
      this.axisCount = 0;
      // Visible axes 0 and 2 give axisMask 1 + 4 = 5, axisCount 2 and axisIndex 2. axisIndex keeps
      // the highest visible index and is not reset when no axis is visible.
      for (int i = 0; i < ZalmeRex.Device.Motion.AxisCount; i++)
      {
        if (ZalmeRex.Device.Motion[i].IsVisible)
        {
          this.axisMask += 1 << i;
          this.axisIndex = i;
          this.axisCount++;
        }
      }
      // The event fires only for a changed mask and is held back while isDevNumberChanging is set.
      // It passes null for both sender and args.
      if (this.prvAxisMask == this.axisMask) return;
      if (ZalmeRex.isDevNumberChanging) return;

      if (this.MonitorAxisChangeEvent != null) this.MonitorAxisChangeEvent(null, null);
    }
  }

  public class IxIndex
  {
    public event EventHandler IxIndexChangeEvent;
    public int ixIndex = 0;
    public int prvIxIndex = 0;
    /// <summary>
    /// Raises IxIndexChangeEvent with the new index boxed as the sender. prvIxIndex is updated only
    /// when a handler is attached.
    /// </summary>
    public void Change(int ixIndex)
    {
      if(IxIndexChangeEvent != null)
      {
        this.IxIndexChangeEvent(ixIndex, null);
        prvIxIndex = ixIndex;
      }
    }
  }

  public class IxSpeedInfo
  {
    public int isVectorSpeed;
    public int speedMode;
    public double workSpeed;
    public double accel;
    public double decel;
    public double Init;
    public double end;
    /// <summary>
    /// Indices 1 to 4 select accel, decel, Init and end. Index 0 and any other value, including
    /// negatives or 5, read or write workSpeed.
    /// </summary>
    public double this[int index]{
      get{
        switch(index)
        {
          case 1:  return accel;
          case 2:  return decel;
          case 3:  return Init;
          case 4:  return end;
          default: return workSpeed;
        }
      }
      set
      {
        switch (index)
        {
          case 1: accel = value; break;
          case 2: decel = value; break;
          case 3: Init = value; break;
          case 4: end = value; break;
          default: workSpeed = value; break;
        }
      }
    }

  }
  public class NameChangeEventArgs : EventArgs
  {
    public string name;
    public NameChangeEventArgs(string newName)
    {
      this.name = newName;
    }
  }
  /// <summary>
  /// The constructor sets only axisNo; form and source stay at their defaults unless the sender
  /// assigns them.
  /// </summary>
  public class SxSpeedChangeEventArgs : EventArgs
  {
    public int axisNo;
    public string form;
    public Item.SpeedChageSource source;
    public SxSpeedChangeEventArgs(int axisNo)
    {
      this.axisNo = axisNo;
    }
  }
  /// <summary>
  /// isDo is an int flag passed straight through, with no check on its range.
  /// </summary>
  public class DioModeChangeEventArgs : EventArgs
  {
    public int isDo;
    public int deviceIndex;
    public int globalCh;

    public DioModeChangeEventArgs(int deviceIndex, int globalCh, int isDo)
    {
      this.deviceIndex = deviceIndex;
      this.globalCh = globalCh;
      this.isDo = isDo;
    }
  }
  public class DioUsageChangeEventArgs : EventArgs
  {
    public int deviceIndex;
    public int dioUsage;
    public DioUsageChangeEventArgs(int deviceIndex, int dioUsage)
    {
      this.deviceIndex = deviceIndex;
      this.dioUsage = dioUsage;
    }
  }
  public class AxisMaskChangeEventArgs : EventArgs
  {
    public int axisMask;
    public AxisMaskChangeEventArgs(int axisMask)
    {
      this.axisMask = axisMask;
    }
  }

  public class List
  {

    /// <summary>
    /// Starts empty; this class never adds to it.
    /// </summary>
    public static List<string[]> moduleList = new List<string[]>();
    /// <summary>
    /// Each row is one comma-separated string. Most rows have three fields: code, name and kind.
    /// The slave rows add a fourth field, the channel count, so a parser must accept rows of either
    /// length.
    /// </summary>
    internal static string[] moduleListData = new string [] {
          "A5025032,WELREDEX-LX502,PCI_Pulse",
          "A5045032,WELREDEX-LX504,PCI_Pulse",
          "A5085032,WELREDEX-LX508,PCI_Pulse",
          "A5345032,WELREDEX-LX534,PCI_Pulse",
          "A5445032,WELREDEX-LX504a,PCI_Pulse",
          "E5045032,WELREDEX-GX504,PCI_Pulse",
          "E5085032,WELREDEX-GX508,PCI_Pulse",
          "FE505032,WELREDEX-SRC508,PCI_Pulse",
          "A5305031,WELREDEX-LX530S,MLink2",
          "A5305032,WELREDEX-LX530,MLink3",
          "A5405032,WELREDEX-LX540,SSCNET3",
          "A5215032,WELREDEX-LX521,RTEX",
          "A5315031,WELREDEX-LX531S,MLink2",
          "A5315032,WELREDEX-LX531S,MLink3",
          "A5415032,WELREDEX-LX541,SSCNET3",
          "A5205032,WELREDEX-LX520,RTEX",
          "A55F5032,WELREDEX-LX550,EtherCAT",
          "A5505032,WELREDEX-LX551,EtherCAT",
          "A5515032,WELREDEX-LX552,EtherCAT",
          "A5525032,WELREDEX-LX554,EtherCAT",
          // EtherCAT slave modules, found by product code: code, name, kind, channel count.
          "5032E016,ETS-DI16,DI,16",
          "5032E116,ETS-DO16,DO,16",
          "5032E204,ETS-AI04V,AI,4",
          "5032E304,ETS-AO04,AO,4",
          "50323552,ETS-CNT03,COUNTER,3",
          "A4125032,WELREDEX-LX412a,CNet",
          "A4135032,WELREDEX-LX412b,CNet",

          "B4025032,WELREDEX-SD402,DAQ_SD",
          "B4035032,WELREDEX-SD403,DAQ_SD",
          "B4045032,WELREDEX-SD404,DAQ_SD",
          "B4145032,WELREDEX-SD414,DAQ_SD",
          "B4245032,WELREDEX-SD424,DAQ_SD",
          "B4345032,WELREDEX-SD434,DAQ_SD",
          "C4015032,WELREDEX-CP401,DAQ_SD",
          "C1015032,WELREDEX-CP101,DAQ_SD",
          "C2015032,WELREDEX-CP201,DAQ_SD",
          "C3015032,WELREDEX-CP301,DAQ_SD",
          "C3025032,WELREDEX-CP302,DAQ_SD",
          "C5015032,WELREDEX-CP501,DAQ_SD",
          "B1015032,WELREDEX-SD101,DAQ_SD",
          "B1025032,WELREDEX-SD102,DAQ_SD",
          "B1035032,WELREDEX-SD103,DAQ_SD",
          "B1045032,WELREDEX-SD104,DAQ_SD",
          "B2015032,WELREDEX-SD201,DAQ_SD",
          "B2025032,WELREDEX-SD202,DAQ_SD",
          "B2035032,WELREDEX-SD203,DAQ_SD",
          "B2095032,WELREDEX-SD209,DAQ_SD",
          "B3015032,WELREDEX-SD301,DAQ_SD",
          "B5015032,WELREDEX-SD501,DAQ_SD",
          "B5025032,WELREDEX-SD502,DAQ_SD",

          "A1015032,WELREDEX-LX101,DAQ_LX",
          "A1025032,WELREDEX-LX102,DAQ_LX",
          "A1035032,WELREDEX-LX103,DAQ_LX",
          "A2015032,WELREDEX-LX201,DAQ_LX",
          "A2025032,WELREDEX-LX202,DAQ_LX",
          "A2035032,WELREDEX-LX203,DAQ_LX",
          "A3015032,WELREDEX-LX301,DAQ_LX",
          "A4015032,WELREDEX-LX401,DAQ_LX",
          "A4025032,WELREDEX-LX402,DAQ_LX",
          "A5015032,WELREDEX-LX501,DAQ_LX",

          "F1015032,WELREDEX-DX101,DAQ_DX",
          "F2015032,WELREDEX-DX201,DAQ_DX",
          "F3015032,WELREDEX-DX301,DAQ_DX",
          "F5015032,WELREDEX-DX501,DAQ_DX",

          // Soft EtherCAT slaves (DeviceLoad_SoftECAT): EEPROM revision, name, I/O kind, channel count.
          "5EC00001,SE-CPL,ETC,0",
          "5EC01016,SE-DI16,DI,16",
          "5EC02016,SE-DO16,DO,16",
          "5EC03004,SE-AI4,AI,4",
          "5EC04004,SE-AO4,AO,4",
          "5EC05008,SE-DIO8,DIO,8",
          "5EC06042,SE-AIO42,AIO,6",
          "5EC07002,SE-SER2,SERIAL,2"

    };
  }

}
