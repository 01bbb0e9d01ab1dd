/*
 * Declares the managed view of the native ADLib COM object, whose methods are reached through
 * vtable slots in declaration order, so inserting, removing or reordering a member shifts every
 * later slot and calls the wrong native function. The members fall into groups: Opt_ loads, runs
 * and reads a path optimization; SetEcatNet and GetEcatNet carry a network ID; Spl_ sets spline
 * axes and speed, edits a reference table and a motion table, and starts, holds and polls the
 * move; Trg_ drives compare triggers on a slave addressed by NetID and SlvPhysAddr. Each Spl_ and
 * Trg_ method ends with an error-code reference beside its boolean or value result.
 */
using System;
using System.Runtime.InteropServices;

namespace ElvaVia.ADLib
{
    /// <summary>
    /// Native ADLib object returned by CreateInstance() (ADLibrary_x64.dll). Plain IUnknown vtable:
    /// QueryInterface, AddRef, Release, then the methods below in declaration order (slots 3..56).
    /// Every method is [PreserveSig] (native return = managed return, no HRESULT). Strings are
    /// char* (LPStr), arrays are plain pointers (LPArray), bool is a 4-byte BOOL; pIsTrgOut of
    /// Spl_RefTable_GetItemData is a raw pointer to a 1-byte managed bool.
    /// </summary>
    [ComImport, Guid("b39f1a8b-6ee5-4b65-8b5d-c6a2c453e3cb"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface MyInterfaceADLib
    {
        /// <summary>
        /// The Opt_ group takes file names as ANSI char pointers; LPStr converts the managed string
        /// to a null-terminated single-byte copy for the length of the call.
        /// </summary>
        [PreserveSig] void Opt_LoadCSV([MarshalAs(UnmanagedType.LPStr)] String fileName);
        [PreserveSig] void Opt_SaveCSV([MarshalAs(UnmanagedType.LPStr)] String fileName);
        [PreserveSig] void Opt_Run(Int32 nAlgorithm);
        [PreserveSig] Double Opt_GetInPathLength();
        [PreserveSig] Double Opt_GetOutPathLength();
        [PreserveSig] Double Opt_GetOptExecTime();
        [PreserveSig] void Opt_SetOption(Int32 nOption, Double nVal);
        [PreserveSig] Double Opt_GetOption(Int32 nOption);
        /// <summary>
        /// A ref Double hands the native side the address of one double only; to pass nInNum
        /// values, pass the first element of an array that holds at least that many, since no
        /// length travels with the pointer.
        /// </summary>
        [PreserveSig] void Opt_Input(ref Double In, Int32 nInNum);
        /// <summary>
        /// Both arguments are by reference, so the native side can write through Out and pOutNum;
        /// Out needs the same array-first-element form as Opt_Input.
        /// </summary>
        [PreserveSig] void Opt_Output(ref Double Out, ref Int32 pOutNum);

        /// <summary>
        /// The Bool return marshalling reads a 4-byte native BOOL, so any nonzero value becomes
        /// true.
        /// </summary>
        [PreserveSig] [return: MarshalAs(UnmanagedType.Bool)] Boolean SetEcatNet(Int32 NetID);
        [PreserveSig] Int32 GetEcatNet();

        /// <summary>
        /// LPArray passes only a pointer to the first Int32 of AxisList, so NumAxes is the only
        /// length the native side receives; keep it no larger than AxisList.Length.
        /// </summary>
        [PreserveSig] [return: MarshalAs(UnmanagedType.Bool)] Boolean Spl_SetAxes(Int32 NumAxes, [MarshalAs(UnmanagedType.LPArray)] Int32[] AxisList, ref Int32 pErrCode);
        [PreserveSig] Int32 Spl_GetNumAxes(ref Int32 pErrCode);
        [PreserveSig] Int32 Spl_GetAxisAt(Int32 AxisOrder, ref Int32 pErrCode);
        [PreserveSig] [return: MarshalAs(UnmanagedType.Bool)] Boolean Spl_SetSpeedPatt(Int32 IxSpdPattType, Int32 SpeedMode, Double Vel, Double Acc, Double Dec, ref Int32 pErrCode);
        [PreserveSig] [return: MarshalAs(UnmanagedType.Bool)] Boolean Spl_GetSpeedPatt(ref Int32 pIxSpdPattType, ref Int32 pSpeedMode, ref Double pVel, ref Double pAcc, ref Double pDec, ref Int32 pErrCode);
        [PreserveSig] [return: MarshalAs(UnmanagedType.Bool)] Boolean Spl_SetMinTrgIntv(Int32 MinTrgTimeInterval_msec, ref Int32 pErrCode);
        [PreserveSig] Int32 Spl_GetMinTrgIntv(ref Int32 pErrCode);
        [PreserveSig] [return: MarshalAs(UnmanagedType.Bool)] Boolean Spl_SetTrgOfsTime(Int32 TrgOfsTime_usec, ref Int32 pErrCode);
        [PreserveSig] Int32 Spl_GetTrgOfsTime(ref Int32 pErrCode);

        [PreserveSig] [return: MarshalAs(UnmanagedType.Bool)] Boolean Spl_RefTable_Clear(ref Int32 pErrCode);
        [PreserveSig] Int32 Spl_RefTable_GetSize(ref Int32 pErrCode);
        /// <summary>
        /// AddItem takes the position array itself through LPArray, while InsertItem and EditItem
        /// below take ref Double; for those, pass ref to the first element of the array.
        /// </summary>
        [PreserveSig] [return: MarshalAs(UnmanagedType.Bool)] Boolean Spl_RefTable_AddItem([MarshalAs(UnmanagedType.LPArray)] Double[] PosArray, [MarshalAs(UnmanagedType.Bool)] Boolean IsTrgOut, ref Int32 pErrCode);
        [PreserveSig] [return: MarshalAs(UnmanagedType.Bool)] Boolean Spl_RefTable_InsertItem(Int32 ItemIndex, ref Double PosArray, [MarshalAs(UnmanagedType.Bool)] Boolean IsTrgOut, ref Int32 pErrCode);
        [PreserveSig] [return: MarshalAs(UnmanagedType.Bool)] Boolean Spl_RefTable_EditItem(Int32 ItemIndex, ref Double PosArray, [MarshalAs(UnmanagedType.Bool)] Boolean IsTrgOut, ref Int32 pErrCode);
        [PreserveSig] [return: MarshalAs(UnmanagedType.Bool)] Boolean Spl_RefTable_DeleteItem(Int32 ItemIndex, ref Int32 pErrCode);
        /// <summary>
        /// The unsafe Boolean pointer bypasses marshalling, so native writes land directly in a
        /// 1-byte managed bool; the caller must call this from an unsafe context and pass the
        /// address of a local or a fixed-pinned field.
        /// </summary>
        [PreserveSig] [return: MarshalAs(UnmanagedType.Bool)] unsafe Boolean Spl_RefTable_GetItemData(Int32 ItemIndex, ref Double PosArrayBuf, Boolean* pIsTrgOut, ref Int32 pErrCode);
        [PreserveSig] [return: MarshalAs(UnmanagedType.Bool)] Boolean Spl_RefTable_GetTrggerPosOf(Int32 ItemIndex, ref Double PosArrayBuf, ref Int32 pErrCode);

        [PreserveSig] [return: MarshalAs(UnmanagedType.Bool)] Boolean Spl_MotTable_Clear(ref Int32 pErrCode);
        [PreserveSig] [return: MarshalAs(UnmanagedType.Bool)] Boolean Spl_MotTable_Build(Int32 SamplingTime_msec, ref Int32 pErrCode);
        [PreserveSig] Int32 Spl_MotTable_GetSize(ref Int32 pErrCode);
        /// <summary>
        /// The position is the return value, so a failure can only be told apart through pErrCode,
        /// not through the double.
        /// </summary>
        [PreserveSig] Double Spl_MotTable_GetAxisPosAt(Int32 ItemIndex, Int32 AxisOrder, ref Int32 pErrCode);
        [PreserveSig] Int32 Spl_MotTable_GetItemIdxOfRefp(Int32 RefpIdx, ref Int32 pErrCode);
        [PreserveSig] [return: MarshalAs(UnmanagedType.Bool)] Boolean Spl_MotTable_InsertItem(Int32 ItemIndex, ref Double PosArray, ref Int32 pErrCode);
        [PreserveSig] [return: MarshalAs(UnmanagedType.Bool)] Boolean Spl_MotTable_EditItem(Int32 ItemIndex, ref Double PosArray, ref Int32 pErrCode);
        [PreserveSig] [return: MarshalAs(UnmanagedType.Bool)] Boolean Spl_MotTable_DeleteItem(Int32 ItemIndex, ref Int32 pErrCode);

        [PreserveSig] [return: MarshalAs(UnmanagedType.Bool)] Boolean Spl_Move_Start(Int32 StartItemIndex, ref Int32 pErrCode);
        [PreserveSig] [return: MarshalAs(UnmanagedType.Bool)] Boolean Spl_Move_Stop(ref Int32 pErrCode);
        [PreserveSig] [return: MarshalAs(UnmanagedType.Bool)] Boolean Spl_Move_SetHold([MarshalAs(UnmanagedType.Bool)] Boolean IsHold, ref Int32 pErrCode);
        /// <summary>
        /// The Int32 result comes with two step counters written through the references;
        /// Spl_GetRunStepSts below returns the same kind of result with only the run counter.
        /// </summary>
        [PreserveSig] Int32 Spl_GetRunSts(ref Int32 RunStepCount, ref Int32 RemStepCount, ref Int32 ErrCode);
        [PreserveSig] Int32 Spl_GetRunStepSts(ref Int32 RunStepCount, ref Int32 ErrCode);

        /// <summary>
        /// Every Trg_ method starts with NetID and SlvPhysAddr, the pair that names the slave, and
        /// most add a Channel.
        /// </summary>
        [PreserveSig] [return: MarshalAs(UnmanagedType.Bool)] Boolean Trg_InitCmp(Int32 NetID, Int32 SlvPhysAddr, ref Int32 ErrCode);
        [PreserveSig] [return: MarshalAs(UnmanagedType.Bool)] Boolean Trg_SetEnc(Int32 NetID, Int32 SlvPhysAddr, Int32 Channel, Int32 Mode, Int32 EncInitCnt, ref Int32 ErrCode);
        [PreserveSig] [return: MarshalAs(UnmanagedType.Bool)] Boolean Trg_SetCmp(Int32 NetID, Int32 SlvPhysAddr, Int32 Channel, Int32 Mode, Int32 Width, Int32 Margin, ref Int32 ErrCode);
        [PreserveSig] [return: MarshalAs(UnmanagedType.Bool)] Boolean Trg_SetEncEnable(Int32 NetID, Int32 SlvPhysAddr, Int32 Channel, Int32 IsEnable, ref Int32 ErrCode);
        [PreserveSig] [return: MarshalAs(UnmanagedType.Bool)] Boolean Trg_SetCmpEnable(Int32 NetID, Int32 SlvPhysAddr, Int32 Channel, Int32 IsEnable, ref Int32 ErrCode);
        [PreserveSig] [return: MarshalAs(UnmanagedType.Bool)] Boolean Trg_GetCmpStatus(Int32 NetID, Int32 SlvPhysAddr, Int32 Channel, ref Int32 CmpPos, ref Int32 CmpCnt, ref Int32 FaultCnt, ref Int32 ErrCode);
        [PreserveSig] [return: MarshalAs(UnmanagedType.Bool)] Boolean Trg_GetEncStatus(Int32 NetID, Int32 SlvPhysAddr, Int32 Channel, ref Int32 EncCntX, ref Int32 EncCntY, ref Int32 ErrCode);
        [PreserveSig] [return: MarshalAs(UnmanagedType.Bool)] Boolean Trg_SetCmpData(Int32 NetID, Int32 SlvPhysAddr, Int32 Channel, Int32 Addr, Int32 CntX, Int32 CntY, ref Int32 ErrCode);
        [PreserveSig] [return: MarshalAs(UnmanagedType.Bool)] Boolean Trg_SetCmpNum(Int32 NetID, Int32 SlvPhysAddr, Int32 Channel, Int32 cmpNum, ref Int32 ErrCode);
        [PreserveSig] [return: MarshalAs(UnmanagedType.Bool)] Boolean Trg_GetCmpFaultData(Int32 NetID, Int32 SlvPhysAddr, Int32 Channel, Int32 Addr, ref Int32 CntX, ref Int32 CntY, ref Int32 ErrCode);
        /// <summary>
        /// pTable follows the same pattern as the ref Double arrays: pass ref to the first element
        /// of an Int32 array with at least dataNum entries.
        /// </summary>
        [PreserveSig] [return: MarshalAs(UnmanagedType.Bool)] Boolean Trg_SetCmpTable(Int32 NetID, Int32 SlvPhysAddr, Int32 Channel, ref Int32 pTable, Int32 dataNum, ref Int32 ErrCode);
        [PreserveSig] [return: MarshalAs(UnmanagedType.Bool)] Boolean Trg_ManualOut(Int32 NetID, Int32 SlvPhysAddr, Int32 Channel, ref Int32 ErrCode);
    }
}
