/*
 * Wraps a library object that the native ADLibrary_x64.dll export CreateInstance returns, and
 * exposes its calls one to one. Every public method forwards its arguments unchanged to that
 * object held in p and returns its result. Most calls report failure through a Boolean or Int32
 * return and a ref error code. They fall into groups: path optimisation (Opt_), EtherCAT network
 * selection, spline setup with reference and motion tables and moves (Spl_), and trigger compare
 * and encoder channels addressed by network, slave address and channel (Trg_). The object is
 * usable from construction until Dispose().
 */
using System;
using System.Runtime.InteropServices;

namespace ElvaVia.ADLib
{
    /// <summary>
    /// ADLib API = ADLibrary_x64.dll
    /// </summary>
    public class SafeNativeMethods
    {
        /// <summary>
        /// Library instance behind every forwarding method. It is set once in the constructor and
        /// cleared by Dispose(); no method checks it for null, so any call made after Dispose()
        /// throws NullReferenceException.
        /// </summary>
        private MyInterfaceADLib p;

        /// <summary>
        /// Uses default P/Invoke marshaling for the return value, and the result is stored only in
        /// p.
        /// </summary>
        [DllImport("ADLibrary_x64.dll")]
        private static extern MyInterfaceADLib CreateInstance();
        public SafeNativeMethods()
        {
            // Fetches a new library instance for each wrapper object.
            p = CreateInstance();
        }



        /// <summary>
        /// With false, used by Dispose(), it drops the reference to the library instance. With
        /// true, used by the finalizer, it only calls GC.SuppressFinalize.
        /// </summary>
        public void Dispose(bool disposing)
        {
            if (!disposing)
            {
                if (p != null)
                    p = null;
                disposing = true;
            }
            else
            {
                //  Suppress finalization.
                GC.SuppressFinalize(this);
            }
        }
        /// <summary>
        /// Does not suppress finalization, so the finalizer still runs later and takes the true
        /// branch of Dispose(bool).
        /// </summary>
        public void Dispose() { Dispose(false); }
        ~SafeNativeMethods() { Dispose(true); }

        public void Opt_LoadCSV(String fileName) { p.Opt_LoadCSV(fileName); }
        public void Opt_SaveCSV(String fileName) { p.Opt_SaveCSV(fileName); }
        public void Opt_Run(Int32 nAlgorithm) { p.Opt_Run(nAlgorithm); }
        public Double Opt_GetInPathLength() { return p.Opt_GetInPathLength(); }
        public Double Opt_GetOutPathLength() { return p.Opt_GetOutPathLength(); }
        public Double Opt_GetOptExecTime() { return p.Opt_GetOptExecTime(); }

        public void Opt_SetOption(Int32 nOption, Double nVal) { p.Opt_SetOption(nOption, nVal); }
        public Double Opt_GetOption(Int32 nOption) { return p.Opt_GetOption(nOption); }

        /// <summary>
        /// In is passed by reference as a single Double alongside nInNum; the wrapper itself reads
        /// neither the value nor the count.
        /// </summary>
        public void Opt_Input(ref Double In, Int32 nInNum) { p.Opt_Input(ref In, nInNum); }
        /// <summary>
        /// Both arguments are ref, so the library can write output data into Out and the resulting
        /// count into pOutNum.
        /// </summary>
        public void Opt_Output(ref Double Out, ref Int32 pOutNum) { p.Opt_Output(ref Out, ref pOutNum); }


        /// <summary>
        /// Returns the library's success flag for selecting network NetID; GetEcatNet reads the
        /// selection back.
        /// </summary>
        public Boolean SetEcatNet(Int32 NetID) { return p.SetEcatNet(NetID); }
        public Int32 GetEcatNet() { return p.GetEcatNet(); }

        /// <summary>
        /// NumAxes and AxisList are passed as given; NumAxes is not compared with AxisList.Length
        /// here.
        /// </summary>
        public Boolean Spl_SetAxes(Int32 NumAxes, Int32[] AxisList, ref Int32 pErrCode) { return p.Spl_SetAxes(NumAxes, AxisList, ref pErrCode); }
        public Int32 Spl_GetNumAxes(ref Int32 pErrCode) { return p.Spl_GetNumAxes(ref pErrCode); }
        public Int32 Spl_GetAxisAt(Int32 AxisOrder, ref Int32 pErrCode) { return p.Spl_GetAxisAt(AxisOrder, ref pErrCode); }
        public Boolean Spl_SetSpeedPatt(Int32 IxSpdPattType, Int32 SpeedMode, Double Vel, Double Acc, Double Dec, ref Int32 pErrCode) { return p.Spl_SetSpeedPatt(IxSpdPattType, SpeedMode, Vel, Acc, Dec, ref pErrCode); }
        public Boolean Spl_GetSpeedPatt(ref Int32 pIxSpdPattType, ref Int32 pSpeedMode, ref Double pVel, ref Double pAcc, ref Double pDec, ref Int32 pErrCode) { return p.Spl_GetSpeedPatt(ref pIxSpdPattType, ref pSpeedMode, ref pVel, ref pAcc, ref pDec, ref pErrCode); }
        public Boolean Spl_SetMinTrgIntv(Int32 MinTrgTimeInterval_msec, ref Int32 pErrCode) { return p.Spl_SetMinTrgIntv(MinTrgTimeInterval_msec, ref pErrCode); }
        public Int32 Spl_GetMinTrgIntv(ref Int32 pErrCode) { return p.Spl_GetMinTrgIntv(ref pErrCode); }
        public Boolean Spl_SetTrgOfsTime(Int32 TrgOfsTime_usec, ref Int32 pErrCode) { return p.Spl_SetTrgOfsTime(TrgOfsTime_usec, ref pErrCode); }
        public Int32 Spl_GetTrgOfsTime(ref Int32 pErrCode) { return p.Spl_GetTrgOfsTime(ref pErrCode); }

        [STAThread]
        public Boolean Spl_RefTable_Clear(ref Int32 pErrCode) { return p.Spl_RefTable_Clear(ref pErrCode); }
        public Int32 Spl_RefTable_GetSize(ref Int32 pErrCode) { return p.Spl_RefTable_GetSize(ref pErrCode); }
        /// <summary>
        /// Unlike InsertItem and EditItem, which take one Double by reference, AddItem passes a
        /// whole Double[] for marshaling.
        /// </summary>
        public Boolean Spl_RefTable_AddItem(Double[] PosArray, Boolean IsTrgOut, ref Int32 pErrCode) { return p.Spl_RefTable_AddItem(PosArray, IsTrgOut, ref pErrCode); }
        public Boolean Spl_RefTable_InsertItem(Int32 ItemIndex, ref Double PosArray, Boolean IsTrgOut, ref Int32 pErrCode) { return p.Spl_RefTable_InsertItem(ItemIndex, ref PosArray, IsTrgOut, ref pErrCode); }
        public Boolean Spl_RefTable_EditItem(Int32 ItemIndex, ref Double PosArray, Boolean IsTrgOut, ref Int32 pErrCode) { return p.Spl_RefTable_EditItem(ItemIndex, ref PosArray, IsTrgOut, ref pErrCode); }
        public Boolean Spl_RefTable_DeleteItem(Int32 ItemIndex, ref Int32 pErrCode) { return p.Spl_RefTable_DeleteItem(ItemIndex, ref pErrCode); }
        /// <summary>
        /// Declared unsafe because pIsTrgOut is a raw Boolean pointer. Callers need an unsafe
        /// context and must pass the address of storage that stays valid for the call, such as a
        /// local bool.
        /// </summary>
        public unsafe Boolean Spl_RefTable_GetItemData(Int32 ItemIndex, ref Double PosArrayBuf, Boolean* pIsTrgOut, ref Int32 pErrCode) { return p.Spl_RefTable_GetItemData(ItemIndex, ref PosArrayBuf, pIsTrgOut, ref pErrCode); }
        public Boolean Spl_RefTable_GetTrggerPosOf(Int32 ItemIndex, ref Double PosArrayBuf, ref Int32 pErrCode) { return p.Spl_RefTable_GetTrggerPosOf(ItemIndex, ref PosArrayBuf, ref pErrCode); }

        public Boolean Spl_MotTable_Clear(ref Int32 pErrCode) { return p.Spl_MotTable_Clear(ref pErrCode); }
        /// <summary>
        /// SamplingTime_msec is forwarded as an integer count of milliseconds; the wrapper does not
        /// validate its range.
        /// </summary>
        public Boolean Spl_MotTable_Build(Int32 SamplingTime_msec, ref Int32 pErrCode) { return p.Spl_MotTable_Build(SamplingTime_msec, ref pErrCode); }
        public Int32 Spl_MotTable_GetSize(ref Int32 pErrCode) { return p.Spl_MotTable_GetSize(ref pErrCode); }
        public Double Spl_MotTable_GetAxisPosAt(Int32 ItemIndex, Int32 AxisOrder, ref Int32 pErrCode) { return p.Spl_MotTable_GetAxisPosAt(ItemIndex, AxisOrder, ref pErrCode); }
        /// <summary>
        /// Takes an index into the reference table and returns an Int32 from the library, with
        /// errors reported through pErrCode.
        /// </summary>
        public Int32 Spl_MotTable_GetItemIdxOfRefp(Int32 RefpIdx, ref Int32 pErrCode) { return p.Spl_MotTable_GetItemIdxOfRefp(RefpIdx, ref pErrCode); }
        public Boolean Spl_MotTable_InsertItem(Int32 ItemIndex, ref Double PosArray, ref Int32 pErrCode) { return p.Spl_MotTable_InsertItem(ItemIndex, ref PosArray, ref pErrCode); }
        public Boolean Spl_MotTable_EditItem(Int32 ItemIndex, ref Double PosArray, ref Int32 pErrCode) { return p.Spl_MotTable_EditItem(ItemIndex, ref PosArray, ref pErrCode); }
        public Boolean Spl_MotTable_DeleteItem(Int32 ItemIndex, ref Int32 pErrCode) { return p.Spl_MotTable_DeleteItem(ItemIndex, ref pErrCode); }

        public Boolean Spl_Move_Start(Int32 StartItemIndex, ref Int32 pErrCode) { return p.Spl_Move_Start(StartItemIndex, ref pErrCode); }
        public Boolean Spl_Move_Stop(ref Int32 pErrCode) { return p.Spl_Move_Stop(ref pErrCode); }
        public Boolean Spl_Move_SetHold(Boolean IsHold, ref Int32 pErrCode) { return p.Spl_Move_SetHold(IsHold, ref pErrCode); }
        /// <summary>
        /// The status comes back as a raw Int32; ESplRunSts is not applied here, and the step
        /// counts are written through the ref arguments.
        /// </summary>
        public Int32 Spl_GetRunSts(ref Int32 RunStepCount, ref Int32 RemStepCount, ref Int32 ErrCode) { return p.Spl_GetRunSts(ref RunStepCount, ref RemStepCount, ref ErrCode); }
        public Int32 Spl_GetRunStepSts(ref Int32 RunStepCount, ref Int32 ErrCode) { return p.Spl_GetRunStepSts(ref RunStepCount, ref ErrCode); }

        /// <summary>
        /// Each Trg_ call takes NetID explicitly and passes it straight through instead of reading
        /// the value stored by SetEcatNet.
        /// </summary>
        public Boolean Trg_InitCmp(Int32 NetID, Int32 SlvPhysAddr, ref Int32 ErrCode) { return p.Trg_InitCmp(NetID, SlvPhysAddr, ref ErrCode); }
        public Boolean Trg_SetEnc(Int32 NetID, Int32 SlvPhysAddr, Int32 Channel, Int32 Mode, Int32 EncInitCnt, ref Int32 ErrCode) { return p.Trg_SetEnc(NetID, SlvPhysAddr, Channel, Mode, EncInitCnt, ref ErrCode); }
        public Boolean Trg_SetCmp(Int32 NetID, Int32 SlvPhysAddr, Int32 Channel, Int32 Mode, Int32 Width, Int32 Margin, ref Int32 ErrCode) { return p.Trg_SetCmp(NetID, SlvPhysAddr, Channel, Mode, Width, Margin, ref ErrCode); }
        public Boolean Trg_SetEncEnable(Int32 NetID, Int32 SlvPhysAddr, Int32 Channel, Int32 IsEnable, ref Int32 ErrCode) { return p.Trg_SetEncEnable(NetID, SlvPhysAddr, Channel, IsEnable, ref ErrCode); }
        public Boolean Trg_SetCmpEnable(Int32 NetID, Int32 SlvPhysAddr, Int32 Channel, Int32 IsEnable, ref Int32 ErrCode) { return p.Trg_SetCmpEnable(NetID, SlvPhysAddr, Channel, IsEnable, ref ErrCode); }
        /// <summary>
        /// CmpPos, CmpCnt and FaultCnt are outputs written by the library through ref.
        /// </summary>
        public Boolean Trg_GetCmpStatus(Int32 NetID, Int32 SlvPhysAddr, Int32 Channel, ref Int32 CmpPos, ref Int32 CmpCnt, ref Int32 FaultCnt, ref Int32 ErrCode) { return p.Trg_GetCmpStatus(NetID, SlvPhysAddr, Channel, ref CmpPos, ref CmpCnt, ref FaultCnt, ref ErrCode); }
        public Boolean Trg_GetEncStatus(Int32 NetID, Int32 SlvPhysAddr, Int32 Channel, ref Int32 EncCntX, ref Int32 EncCntY, ref Int32 ErrCode) { return p.Trg_GetEncStatus(NetID, SlvPhysAddr, Channel, ref EncCntX, ref EncCntY, ref ErrCode); }
        public Boolean Trg_SetCmpData(Int32 NetID, Int32 SlvPhysAddr, Int32 Channel, Int32 Addr, Int32 CntX, Int32 CntY, ref Int32 ErrCode) { return p.Trg_SetCmpData(NetID, SlvPhysAddr, Channel, Addr, CntX, CntY, ref ErrCode); }
        public Boolean Trg_SetCmpNum(Int32 NetID, Int32 SlvPhysAddr, Int32 Channel, Int32 cmpNum, ref Int32 ErrCode) { return p.Trg_SetCmpNum(NetID, SlvPhysAddr, Channel, cmpNum, ref ErrCode); }
        public Boolean Trg_GetCmpFaultData(Int32 NetID, Int32 SlvPhysAddr, Int32 Channel, Int32 Addr, ref Int32 CntX, ref Int32 CntY, ref Int32 ErrCode) { return p.Trg_GetCmpFaultData(NetID, SlvPhysAddr, Channel, Addr, ref CntX, ref CntY, ref ErrCode); }
        /// <summary>
        /// pTable is passed as one Int32 by reference together with dataNum; the wrapper performs
        /// no length check of its own.
        /// </summary>
        public Boolean Trg_SetCmpTable(Int32 NetID, Int32 SlvPhysAddr, Int32 Channel, ref Int32 pTable, Int32 dataNum, ref Int32 ErrCode) { return p.Trg_SetCmpTable(NetID, SlvPhysAddr, Channel, ref pTable, dataNum, ref ErrCode); }
        public Boolean Trg_ManualOut(Int32 NetID, Int32 SlvPhysAddr, Int32 Channel, ref Int32 ErrCode) { return p.Trg_ManualOut(NetID, SlvPhysAddr, Channel, ref ErrCode); }
    }
}
