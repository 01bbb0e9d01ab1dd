/*
 * Builds the program's in-memory device tree from a network of nodes reached through native
 * library calls. DeviceLoad loads the library, runs a first search or a re-search for nodes, and
 * reads every node's module tables in one call. For each node it adds a node device to
 * ZalmeRex.devices and attaches motion, digital, analog and counter entries. It then adds each
 * serial-net master on that node as a separate device holding its slave modules. Load failures are
 * recorded in ZalmeRex.devLoadErrorList according to the exception type, and GetNodeType supplies
 * the model text used in entry names.
 */
namespace ElvaVia
{
    using ElvaVia.cEIP;
    using ElvaVia.IO;
    using System;
    using System.Linq;
    using System.Text;
    using System.Threading;
    using static ElvaVia.Item;

    /// <summary>
    /// Reached only through the lazily created instance T, so every caller shares one errorCode
    /// field.
    /// </summary>
    public class DeviceLoad_Ceip
    {
        /// <summary>
        /// Lazy&lt;T&gt; built with only a factory uses thread-safe initialization by default, so
        /// concurrent first reads of T still create a single instance.
        /// </summary>
        private static readonly Lazy<DeviceLoad_Ceip> instance = new Lazy<DeviceLoad_Ceip>(() => new DeviceLoad_Ceip());
        public static DeviceLoad_Ceip T { get { return instance.Value; } }

        /// <summary>
        /// Holds the return code of the latest native call that stores one. Only the ceGnLoad
        /// result decides the flow; later codes are written to the log and nothing more.
        /// </summary>
        private int errorCode = 0;

        /// <summary>
        /// Appends to the shared device list without clearing it. isAllNet chooses between the EN
        /// and MF node-master kinds and between the "aNS-" and "ce" prefixes in serial-net master
        /// names. The method returns without adding devices if the library fails to load, a load
        /// exception is caught, or the search finds no nodes.
        /// </summary>
        public void DeviceLoad(bool isAllNet = false)
        {
            // Set before the try block because every log entry and every error record below reads
            // it.
            AppState.loadingDeviceType = DevType.cEIP;

            // Filled by ceGnIsSearchedDevice. Zero leads to a first search and any other value
            // leads to a re-search. resultNode receives the node count that bounds the main loop.
            int isSearchedDev = 0;
            int resultNode = 0;

            try
            {
                // Must return 0 before any other native call is made. Any other value returns at
                // once, leaving only the log entry behind.
                errorCode = SafeNativeMethods.ceGnLoad();
                Log.Add( new LogInfo( AppState.loadingDeviceType, "ceGnLoad", errorCode, LogLevel.CMD ) );

                if( errorCode == 0 )
                {
                    errorCode = SafeNativeMethods.ceGnIsSearchedDevice( ref isSearchedDev );
                    Log.Add( new LogInfo( AppState.loadingDeviceType, "ceGnIsSearchedDevice", string.Format( "isSearchedDev = {0}", isSearchedDev ), errorCode, LogLevel.CMD ) );

                    // A short pause between asking whether a search has already run and starting
                    // the next search.
                    Thread.Sleep( 10 );

                    if( isSearchedDev == 0 )
                    {
                        // The last argument, 0, is logged as a non-blocking call. resultNode comes
                        // back as the number of nodes found and is used directly as the loop bound
                        // further down.
                        errorCode = SafeNativeMethods.ceGnSearchDevice( ZalmeRex.DeviceLoadOption.nodeCountForScan, ZalmeRex.DeviceLoadOption.nodeScanTimeOut, 0, ref resultNode );
                        Log.Add( new LogInfo( AppState.loadingDeviceType, "ceGnSearchDevice", string.Format( "realNode = {0}. timeOut = {1}. isblocking = false. resultNode = {2}", ZalmeRex.DeviceLoadOption.nodeCountForScan, ZalmeRex.DeviceLoadOption.nodeScanTimeOut, resultNode ), errorCode, LogLevel.CMD ) );
                    }
                    else
                    {
                        errorCode = SafeNativeMethods.ceGnReSearchDevice( ZalmeRex.DeviceLoadOption.nodeCountForScan, ZalmeRex.DeviceLoadOption.nodeScanTimeOut, 0, ref resultNode );
                        Log.Add( new LogInfo( AppState.loadingDeviceType, "ceGnReSearchDevice", string.Format( "realNode = {0}. timeOut = {1}. isblocking = false. resultNode = {2}", ZalmeRex.DeviceLoadOption.nodeCountForScan, ZalmeRex.DeviceLoadOption.nodeScanTimeOut, resultNode ), errorCode, LogLevel.CMD ) );
                    }

                    // With no nodes found there is nothing to read, so the node-information call
                    // is skipped.
                    if( resultNode == 0 ) return;
                }
                else
                {
                    return;
                }
            }
            catch( AccessViolationException )
            {
                // These catches cover only the load and search calls. Native calls made later are
                // outside them. An access violation here is recorded as DAEMON_NOT_MATCH.
                ZalmeRex.devLoadErrorList.Add( new DeviceLoadError( AppState.loadingDeviceType.ToString(), DevLoadErrorEnum.DAEMON_NOT_MATCH, "" ) );
                return;
            }
            catch( BadImageFormatException )
            {
                // BadImageFormatException is what .NET throws when a native library does not match
                // the process's bitness, so it is recorded as OS_NOT_MATCH.
                ZalmeRex.devLoadErrorList.Add( new DeviceLoadError( AppState.loadingDeviceType.ToString(), DevLoadErrorEnum.OS_NOT_MATCH, "" ) );
                return;
            }
            catch( DllNotFoundException )
            {
                // Only this error record names the missing library file and also sets devName.
                ZalmeRex.devLoadErrorList.Add( new DeviceLoadError( AppState.loadingDeviceType.ToString(), DevLoadErrorEnum.DLL_NOT_FOUND, "ceSDK.dll" ) { devName = AppState.loadingDeviceType.ToString() } );
                return;
            }

            // One call fills the module tables for every node. The loop below reads Node[0] to
            // Node[resultNode - 1].
            SafeNativeMethods.TNodeInformation nodeInfo = new SafeNativeMethods.TNodeInformation();
            errorCode = SafeNativeMethods.cemAdvGetAllNodeInformation( ref nodeInfo );
            Log.Add( new LogInfo( AppState.loadingDeviceType, "cemAdvGetAllNodeInformation", errorCode, LogLevel.CMD ) );

            // All of these counters are declared outside the node loop. nMotChNo, diCh,
            // nDevIoModuleNo, nAiChNo, nAoChNo and nCntChNo keep growing across nodes, so channel
            // numbers are global over the whole network. Only nMotModuleNo is reset for each node.
            int nModuleType = 0;
            int nMotChCount = 0;
            int nMotChNo = 0;
            int nMotModuleNo2 = 0;
            int nMotModuleNo = 0;

            // Receives the DIO module count reported for each node. It is only logged, and the
            // module loops use the counts in nodeInfo instead.
            int nChannelCount = 0;
            int diCh = 0;

            int nDioChCount = 0;
            int nDevIoModuleNo = 0;

            int nAiChNo = 0;

            int nAoChNo = 0;

            int nCntChNo = 0;

            NodeMaster nodeMaster = NodeMaster.NONE;


            for( int n = 0; n < resultNode; n++ )
            {
                // The return code is logged. A failure does not stop processing of the node.
                errorCode = SafeNativeMethods.ceGnModuleCount_Dio( nodeInfo.Node[n].ID, ref nChannelCount );
                Log.Add( new LogInfo( AppState.loadingDeviceType, "ceGnModuleCount_Dio", string.Format( "nodeID = {0}, dioModuleCount = {1}", nodeInfo.Node[n].ID, nChannelCount ), errorCode, LogLevel.CMD ) );

                // With no DIO modules, the || short-circuits before DIOModule[0] is read. If the
                // first DIO module is numbered 0, its channel count chooses the master: 8 gives
                // aNM_SE and 16 gives ceNM_SE.
                if( nodeInfo.Node[n].TotalDIOModule == 0 || nodeInfo.Node[n].DIOModule[0].nModuleNumber != 0 ) nodeMaster = isAllNet ? NodeMaster.ceNM_EN : NodeMaster.ceNM_MF;
                else if( nodeInfo.Node[n].DIOModule[0].nModuleNumber == 0 && nodeInfo.Node[n].DIOModule[0].nChannelCount == 8 ) nodeMaster = NodeMaster.aNM_SE;
                else if( nodeInfo.Node[n].DIOModule[0].nModuleNumber == 0 && nodeInfo.Node[n].DIOModule[0].nChannelCount == 16 ) nodeMaster = NodeMaster.ceNM_SE;

                // The 00 format pads the ID to two digits, so node 3 with ceNM_SE becomes "[03]
                // ceNM_SE". This string is also the parentName of the node's DIO, AI, AO and
                // counter entries.
                string parentName = string.Format( "[{0:00}] {1}", nodeInfo.Node[n].ID, nodeMaster );

                // The node device is added before its version is read and before any entries are
                // attached. Later entries take their global indexes from the device list's totals.
                Info_Dev parent = new Info_Dev_cEIP( parentName, AppState.loadingDeviceType, nodeInfo.Node[n].ID );
                ZalmeRex.devices.Add( parent );
                parent.GetVersion();

                // Counts this node's motion axes and feeds the summary entry created after the
                // motion loop.
                nMotModuleNo = 0;

                Info_Mot motion;

                //==========================================================================================
                for( int m = 0; m < nodeInfo.Node[n].TotalMotModule; m++ )
                {
                    // Each motion module becomes an entry whose first axis is the running global
                    // axis number nMotChNo.
                    nMotChCount = nodeInfo.Node[n].MotModule[m].nMotChannelCount;

                    // For example, module 2 of type MC with 4 axes under ceNM_SE becomes "[02]
                    // ceMC04P".
                    string name = string.Format( "[{0:00}] {1}", nodeInfo.Node[n].MotModule[m].nModuleNumber, GetNodeType( nodeMaster, (functionType)nodeInfo.Node[n].MotModule[m].nModuleType, nMotChCount ) );
                    motion = new Info_Mot_cEIP( parent, nMotChCount, nMotChNo, name, 0 );
                    parent.motionList.Add( motion );


                    // Each two-axis motion module also gets a six-channel DI entry and a
                    // six-channel DO entry. Both start at diCh and use the motion entry's name as
                    // their parentName, not the node's name.
                    if( nMotChCount == 2 ) //=================================================================
                    {
                        DevInfo_IO io;

                        // indexOnIoType is the total DI entry count over all devices before this
                        // entry is added, which gives its global position. indexOnDeviceIoType is
                        // its position within the node. Both rely on being computed before the Add
                        // call.
                        io = new DevInfo_IO( parent, 6, diCh, IoType.DI, 0, AioMode.Volt ) {
                            devType = DevType.cEIP_MDIO,
                            indexOnIoType = ZalmeRex.devices.Sum( x => x.diList.Count ),
                            indexOnDeviceIoType = parent.diList.Count,
                            Name = string.Format( "[{0:00}] Digital In", nodeInfo.Node[n].MotModule[m].nModuleNumber ),
                            parentName = name,
                            ioProperty = IoProperty.HasParent | IoProperty.IsEIP,
                        };

                        parent.diList.Add( io );

                        io = new DevInfo_IO( parent, 6, diCh, IoType.DO, 0, AioMode.Volt ) {
                            devType = DevType.cEIP_MDIO,
                            indexOnIoType = ZalmeRex.devices.Sum( x => x.doList.Count ),
                            indexOnDeviceIoType = parent.doList.Count,
                            Name = string.Format( "[{0:00}] Digital Out", nodeInfo.Node[n].MotModule[m].nModuleNumber ),
                            parentName = name,
                            ioProperty = IoProperty.HasParent | IoProperty.IsEIP,
                        };

                        parent.doList.Add( io );
                        
                        // The DI and DO entries share one start offset, so diCh moves by 6 only
                        // once per module. It is never reset between nodes.
                        diCh += 6;
                    }


                    // For example, modules with 2 and then 4 axes starting from 0 get first axes 0
                    // and 2, leaving nMotChNo and nMotModuleNo at 6.
                    nMotChNo = nMotChNo + nMotChCount;
                    nMotModuleNo = nMotModuleNo + nMotChCount;
                }
                //==========================================================================================

                if( nMotModuleNo > 0 )
                {
                    // A single unnamed entry covers all of the node's axes and starts at
                    // nMotModuleNo2. Inserting it at index 0 places it ahead of the per-module
                    // entries. For example, a node with 6 axes and then a node with 4 give ranges
                    // starting at 0 and at 6.
                    motion = new Info_Mot_cEIP( parent, nMotModuleNo, nMotModuleNo2, "", 0 );
                    nMotModuleNo2 += nMotModuleNo;
                    parent.motionList.Insert( 0, motion );
                }


                //==========================================================================================
                for( int m = 0; m < nodeInfo.Node[n].TotalDIOModule; m++ )
                {
                    nModuleType = nodeInfo.Node[n].DIOModule[m].nModuleType;
                    nDioChCount = nodeInfo.Node[n].DIOModule[m].nChannelCount;

                    DevInfo_IO io;

                    switch( nModuleType )
                    {
                        case 0: //=========================================================================
                            // Starts at nDevIoModuleNo, which is global across nodes, and is named
                            // with the node-master prefix from GetNodeType.
                            io = new DevInfo_IO( parent, nDioChCount, nDevIoModuleNo, IoType.DI, 0, AioMode.Volt ) {
                                indexOnIoType = ZalmeRex.devices.Sum( x => x.diList.Count ),
                                indexOnDeviceIoType = parent.diList.Count,
                                Name = string.Format( "[{0:00}] {1}", nodeInfo.Node[n].DIOModule[m].nModuleNumber, GetNodeType( nodeMaster, (functionType)nModuleType, nDioChCount ) ),
                                parentName = parentName,
                                ioProperty = IoProperty.HasParent | IoProperty.IsEIP,
                            };

                            parent.diList.Add( io );
                            break;

                        case 1: //=========================================================================
                            io = new DevInfo_IO( parent, nDioChCount, nDevIoModuleNo, IoType.DO, 0, AioMode.Volt ) {
                                indexOnIoType = ZalmeRex.devices.Sum( x => x.doList.Count ),
                                indexOnDeviceIoType = parent.doList.Count,
                                Name = string.Format( "[{0:00}] {1}", nodeInfo.Node[n].DIOModule[m].nModuleNumber, GetNodeType( nodeMaster, (functionType)nModuleType, nDioChCount ) ),
                                parentName = parentName,
                                ioProperty = IoProperty.HasParent | IoProperty.IsEIP,
                            };

                            parent.doList.Add( io );
                            break;

                        case 5: //=========================================================================
                            io = new DevInfo_IO( parent, nDioChCount, nDevIoModuleNo, IoType.DI, 0, AioMode.Volt ) {
                                indexOnIoType = ZalmeRex.devices.Sum( x => x.diList.Count ),
                                indexOnDeviceIoType = parent.diList.Count,
                                Name = string.Format( "[{0:00}] {1}", nodeInfo.Node[n].DIOModule[m].nModuleNumber, GetNodeType( nodeMaster, (functionType)nModuleType, nDioChCount ) ),
                                parentName = parentName,
                                ioProperty = IoProperty.DioMode | IoProperty.HasParent | IoProperty.IsEIP,
                            };

                            parent.diList.Add( io );

                            // The mode-switchable module is listed a second time as DO, with the
                            // same start and count as its DI entry. Both entries carry the DioMode
                            // flag.
                            DevInfo_IO dio = new DevInfo_IO( parent, nDioChCount, nDevIoModuleNo, IoType.DO, 0, AioMode.Volt ) {
                                indexOnIoType = ZalmeRex.devices.Sum( x => x.doList.Count ),
                                indexOnDeviceIoType = parent.doList.Count,
                                Name = string.Format( "[{0:00}] {1}", nodeInfo.Node[n].DIOModule[m].nModuleNumber, GetNodeType( nodeMaster, (functionType)nModuleType, nDioChCount ) ),
                                parentName = parentName,
                                ioProperty = IoProperty.DioMode | IoProperty.HasParent | IoProperty.IsEIP,
                            };

                            parent.doList.Add( dio );

                            int dioMode = 0;
                            // ch runs over the module's global channel numbers, and subtracting
                            // nDevIoModuleNo gives the zero-based chList index. For example, a
                            // 16-channel module starting at 32 reads channels 32 to 47 into
                            // chList[0] to chList[15].
                            for( int ch = nDevIoModuleNo; ch < nDevIoModuleNo + nDioChCount; ch++ )
                            {
                                SafeNativeMethods.cedioMode_Get( ch, ref dioMode );
                                Log.Add( new LogInfo( AppState.loadingDeviceType, "cedioMode_Get", string.Format( "nodeID = {0}. dioMode = {1}", ch, dioMode ), errorCode, LogLevel.CMD ) );

                                // Each channel of a mode-switchable module appears in both the DI
                                // and the DO entry, marked in both by its mode: 0 input, 1 output.
                                io.chList[ch - nDevIoModuleNo].IoType = dioMode == 0 ? IoType.DI : IoType.DO;
                                dio.chList[ch - nDevIoModuleNo].IoType = dioMode == 0 ? IoType.DI : IoType.DO;
                            }
                            break;
                    }

                    // Advances for every DIO module, whether or not its type matched a case, so
                    // later modules keep their hardware channel numbers.
                    nDevIoModuleNo += nDioChCount;
                }
                //==========================================================================================


                //==========================================================================================
                for( int m = 0; m < nodeInfo.Node[n].TotalAIModule; m++ )
                {
                    // Starts at the global AI offset nAiChNo. Unlike the AO entries, its flags
                    // include AioRange.
                    DevInfo_IO io = new DevInfo_IO( parent, nodeInfo.Node[n].AIModule[m].nChannelCount, nAiChNo, IoType.AI, 0, AioMode.Volt ) {
                        indexOnIoType = ZalmeRex.devices.Sum( x => x.aiList.Count ),
                        Name = string.Format( "[{0:00}] {1}", nodeInfo.Node[n].AIModule[m].nModuleNumber, GetNodeType( nodeMaster, (functionType)nodeInfo.Node[n].AIModule[m].nModuleType, nodeInfo.Node[n].AIModule[m].nChannelCount ) ),
                        parentName = parentName,
                        ioProperty = IoProperty.AioMode | IoProperty.AioRange | IoProperty.AioDigit | IoProperty.AioVolt | IoProperty.AioCurrent | IoProperty.HasParent | IoProperty.IsEIP,
                    };

                    parent.aiList.Add( io );
                    nAiChNo = nAiChNo + nodeInfo.Node[n].AIModule[m].nChannelCount;
                }
                //==========================================================================================


                //==========================================================================================
                for( int m = 0; m < nodeInfo.Node[n].TotalAOModule; m++ )
                {
                    // Named by GetNodeType. Only 2 or 4 AO channels add a model suffix; any other
                    // count leaves just the prefix.
                    DevInfo_IO io = new DevInfo_IO( parent, nodeInfo.Node[n].AOModule[m].nChannelCount, nAoChNo, IoType.AO, 0, AioMode.Volt ) {
                        indexOnIoType = ZalmeRex.devices.Sum( x => x.aoList.Count ),
                        Name = string.Format( "[{0:00}] {1}", nodeInfo.Node[n].AOModule[m].nModuleNumber, GetNodeType( nodeMaster, (functionType)nodeInfo.Node[n].AOModule[m].nModuleType, nodeInfo.Node[n].AOModule[m].nChannelCount ) ),
                        parentName = parentName,
                        ioProperty = IoProperty.AioMode | IoProperty.AioDigit | IoProperty.AioVolt | IoProperty.AioCurrent | IoProperty.HasParent | IoProperty.IsEIP,
                    };

                    parent.aoList.Add( io );
                    nAoChNo = nAoChNo + nodeInfo.Node[n].AOModule[m].nChannelCount;
                }
                //==========================================================================================


                //==========================================================================================
                for( int m = 0; m < nodeInfo.Node[n].TotalCNTModule; m++ )
                {
                    // Counter entries follow the same global-offset scheme as AI and AO, through
                    // nCntChNo.
                    DevInfo_IO io = new DevInfo_IO( parent, nodeInfo.Node[n].CNTModule[m].nChannelCount, nCntChNo, IoType.COUNTER, 0, AioMode.Volt ) {
                        indexOnIoType = ZalmeRex.devices.Sum( x => x.cntList.Count ),
                        Name = string.Format( "[{0:00}] {1}", nodeInfo.Node[n].CNTModule[m].nModuleNumber, GetNodeType( nodeMaster, (functionType)nodeInfo.Node[n].CNTModule[m].nModuleType, nodeInfo.Node[n].CNTModule[m].nChannelCount ) ),
                        parentName = parentName,
                        ioProperty = IoProperty.HasParent | IoProperty.IsEIP,
                    };

                    parent.cntList.Add( io );
                    nCntChNo = nCntChNo + nodeInfo.Node[n].CNTModule[m].nChannelCount;
                }
                //==========================================================================================

                for( int m = 0; m < nodeInfo.Node[n].TotalCNETMasterModule; m++ )
                {
                    // Overwrites parentName for this master and its slaves. The node's own entries
                    // were created earlier and keep the node's name. For example, module 4 with
                    // isAllNet set becomes "[04] aNS-CM01A".
                    parentName = string.Format( "[{0:00}] {1}CM01A", nodeInfo.Node[n].CNETMasterModule[m].nModuleNumber, isAllNet ? "aNS-" : "ce" );

                    // Reset for each master, so slave channel numbers start at 0 within each
                    // master device, unlike the node-level counters.
                    int diOffset = 0;
                    int doOffset = 0;

                    // The serial-net master is added as its own device, with the node's ID. It is
                    // linked back to the node device through the parent field.
                    Info_Dev parent2 = new Info_Dev_cEIP( parentName, DevType.ceCM01A, nodeInfo.Node[n].ID );
                    parent2.parent = parent;
                    ZalmeRex.devices.Add( parent2 );

                    for( int i = 0; i < nodeInfo.Node[n].CNETMasterModule[m].nTotalCNetModule; i++ )
                    {
                        DevInfo_IO dio;

                        // The label returned for the slave's nModuleType chooses the case. A label
                        // that matches no case adds nothing and leaves both offsets unchanged.
                        switch( CNetSlaveType.T[nodeInfo.Node[n].CNETMasterModule[m].CNetModule[i].nModuleType] )
                        {
                            case "32-00 (DI)":
                            case "16-00 (DI)":
                                // Pure input slaves take their full channel count at diOffset.
                                dio = new DevInfo_IO( parent2, nodeInfo.Node[n].CNETMasterModule[m].CNetModule[i].nChannelCount, diOffset, IoType.DI, 0, AioMode.Volt ) {
                                    devType = DevType.ceCM01A,
                                    indexOnIoType = ZalmeRex.devices.Sum( x => x.diList.Count ),
                                    indexOnDeviceIoType = parent2.diList.Count,
                                    Name = string.Format( "[{0:00}] {1}", nodeInfo.Node[n].CNETMasterModule[m].CNetModule[i].nModuleNumber, CNetSlaveType.T[nodeInfo.Node[n].CNETMasterModule[m].CNetModule[i].nModuleType] ),
                                    parentName = parentName,
                                    ioProperty = IoProperty.HasParent | IoProperty.IsEIP,
                                };

                                parent2.diList.Add( dio );

                                // Only the DI offset moves, so a later DO slave still starts at
                                // the current doOffset.
                                diOffset = diOffset + nodeInfo.Node[n].CNETMasterModule[m].CNetModule[i].nChannelCount;
                                break;

                            case "00-32 (DO)":
                            case "00-16 (DO)":
                            case "00-24 (DO)":
                                // Pure output slaves take their full channel count at doOffset.
                                dio = new DevInfo_IO( parent2, nodeInfo.Node[n].CNETMasterModule[m].CNetModule[i].nChannelCount, doOffset, IoType.DO, 0, AioMode.Volt ) {
                                    devType = DevType.ceCM01A,
                                    indexOnIoType = ZalmeRex.devices.Sum( x => x.doList.Count ),
                                    indexOnDeviceIoType = parent2.doList.Count,
                                    Name = string.Format( "[{0:00}] {1}", nodeInfo.Node[n].CNETMasterModule[m].CNetModule[i].nModuleNumber, CNetSlaveType.T[nodeInfo.Node[n].CNETMasterModule[m].CNetModule[i].nModuleType] ),
                                    parentName = parentName,
                                    ioProperty = IoProperty.HasParent | IoProperty.IsEIP,
                                };

                                parent2.doList.Add( dio );

                                doOffset = doOffset + nodeInfo.Node[n].CNETMasterModule[m].CNetModule[i].nChannelCount;
                                break;

                            case "16-16 (DIO)":
                            case "08-08 (DIO)":
                                // The DI half uses integer division, so an odd channel count loses
                                // one channel from each half.
                                dio = new DevInfo_IO( parent2, nodeInfo.Node[n].CNETMasterModule[m].CNetModule[i].nChannelCount / 2, diOffset, IoType.DI, 0, AioMode.Volt ) {
                                    devType = DevType.ceCM01A,
                                    indexOnIoType = ZalmeRex.devices.Sum( x => x.diList.Count ),
                                    indexOnDeviceIoType = parent2.diList.Count,
                                    Name = string.Format( "[{0:00}] {1}", nodeInfo.Node[n].CNETMasterModule[m].CNetModule[i].nModuleNumber, CNetSlaveType.T[nodeInfo.Node[n].CNETMasterModule[m].CNetModule[i].nModuleType] ),
                                    parentName = parentName,
                                    ioProperty = IoProperty.HasParent | IoProperty.IsEIP,
                                };

                                parent2.diList.Add( dio );

                                // A DIO slave's nChannelCount covers both directions, so each half
                                // has half of it. For example, a 16-16 module reporting 32
                                // channels moves diOffset and doOffset by 16 each.
                                diOffset = diOffset + nodeInfo.Node[n].CNETMasterModule[m].CNetModule[i].nChannelCount / 2;

                                dio = new DevInfo_IO( parent2, nodeInfo.Node[n].CNETMasterModule[m].CNetModule[i].nChannelCount / 2, doOffset, IoType.DO, 0, AioMode.Volt ) {
                                    devType = DevType.ceCM01A,
                                    indexOnIoType = ZalmeRex.devices.Sum( x => x.doList.Count ),
                                    indexOnDeviceIoType = parent2.doList.Count,
                                    Name = string.Format( "[{0:00}] {1}", nodeInfo.Node[n].CNETMasterModule[m].CNetModule[i].nModuleNumber, CNetSlaveType.T[nodeInfo.Node[n].CNETMasterModule[m].CNetModule[i].nModuleType] ),
                                    parentName = parentName,
                                    ioProperty = IoProperty.HasParent | IoProperty.IsEIP,
                                };

                                parent2.doList.Add( dio );

                                doOffset = doOffset + nodeInfo.Node[n].CNETMasterModule[m].CNetModule[i].nChannelCount / 2;
                                break;
                        }
                    }

                    //==========================================================================
                    int aiChCount = 0;
                    // An exception from these queries or from building the entries is logged, and
                    // the loop then moves on to the next master and node.
                    try
                    {
                        // The query is keyed by the node ID, not by the master's module number, so
                        // every master on the same node gets the same count.
                        errorCode = SafeNativeMethods.cecnetLocalAiNumChannels_Get( nodeInfo.Node[n].ID, ref aiChCount );
                        Log.Add( new LogInfo( AppState.loadingDeviceType, "cecnetLocalAiNumChannels_Get", string.Format( "nodeID = {0}. aiChCount = {1}", nodeInfo.Node[n].ID, aiChCount ), errorCode, LogLevel.CMD ) );

                        // Integer division by 8 drops any remainder. For example, 20 channels give
                        // 2 entries, 16 channels; 0 channels give none either way.
                        int nCMM01A_AI_ModuleCount = aiChCount == 0 ? 0 : ( aiChCount / 8 );
                        int device_io_Number = 0;
                        for( int mn = 0; mn < nCMM01A_AI_ModuleCount; mn++ )
                        {
                            // Numbered from 0 within this master in steps of 8, with a fixed name
                            // because no module number is available here.
                            DevInfo_IO io = new DevInfo_IO( parent2, 8, device_io_Number, IoType.AI, 0, AioMode.Volt ) {
                                devType = DevType.ceCM01A,
                                indexOnIoType = ZalmeRex.devices.Sum( x => x.aiList.Count ),
                                Name = string.Format( "[--] cnAI08A" ),
                                parentName = parentName,
                                ioProperty = IoProperty.AioDigit | IoProperty.AioVolt | IoProperty.AioCurrent | IoProperty.HasParent | IoProperty.IsEIP,
                            };

                            parent2.aiList.Add( io );
                            device_io_Number = device_io_Number + 8;
                        }

                        int aoChCount = 0;
                        errorCode = SafeNativeMethods.cecnetLocalAoNumChannels_Get( nodeInfo.Node[n].ID, ref aoChCount );
                        Log.Add( new LogInfo( AppState.loadingDeviceType, "cecnetLocalAoNumChannels_Get", string.Format( "nodeID = {0}. aoChCount = {1}", nodeInfo.Node[n].ID, aoChCount ), errorCode, LogLevel.CMD ) );

                        // Four channels per entry. For example, 8 channels give entries at 0 and
                        // 4, and 6 channels give one entry.
                        int nCMM01A_AO_ModuleCount = aoChCount == 0 ? 0 : ( aoChCount / 4 );
                        device_io_Number = 0;
                        for( int mn = 0; mn < nCMM01A_AO_ModuleCount; mn++ )
                        {
                            DevInfo_IO io = new DevInfo_IO( parent2, 4, device_io_Number, IoType.AO, 0, AioMode.Volt ) {
                                devType = DevType.ceCM01A,
                                indexOnIoType = ZalmeRex.devices.Sum( x => x.aoList.Count ),
                                Name = string.Format( "[--] cnAO04V" ),
                                parentName = parentName,
                                ioProperty = IoProperty.AioDigit | IoProperty.AioVolt | IoProperty.AioCurrent | IoProperty.HasParent | IoProperty.IsEIP,
                            };

                            parent2.aoList.Add( io );
                            device_io_Number = device_io_Number + 4;
                        }
                    }
                    catch( Exception e )
                    {
                        // Both the AI and the AO query are logged under the AI call's name. If the
                        // AI step throws, no AO entries are added for that master.
                        Log.Add( new LogInfo( AppState.loadingDeviceType, "cecnetLocalAiNumChannels_Get", e ) );
                    }
                    //==========================================================================
                }
            }
        }

        /// <summary>
        /// Builds a model string from a prefix and a suffix. The prefix is "aNS-" when the
        /// node-master name contains "aNM", which among the values set above means aNM_SE;
        /// otherwise it is "ce".
        /// </summary>
        string GetNodeType( NodeMaster node, functionType functionType, int chCount )
        {
            StringBuilder sb = new StringBuilder();

            // NONE, the EN and MF kinds, and ceNM_SE all take the "ce" prefix.
            sb.Append( node.ToString().Contains( "aNM" ) ? "aNS-" : "ce" );
            switch( functionType )
            {
                case functionType.DI:
                    sb.Append( "DI32N(P)" );
                    break;
                case functionType.DO:
                    sb.Append( "DO32N(P)" );
                    break;
                case functionType.MC:
                    // The channel count is placed after a literal 0, so 2 axes give "MC02P".
                    sb.AppendFormat( "MC0{0}P", chCount );
                    break;
                case functionType.AI:
                    sb.AppendFormat( "AI08A" );
                    break;
                case functionType.AO:
                    // AO and counter names depend on the channel count. Counts not listed here add
                    // no suffix, so the method returns only the prefix.
                    if( chCount == 2 ) sb.AppendFormat( "AO02A" );
                    else if( chCount == 4 ) sb.AppendFormat( "AO04V(I)" );
                    break;
                case functionType.DIO:
                    sb.AppendFormat( "D16CM" );
                    break;
                case functionType.CNT:
                    if( chCount == 8 ) sb.AppendFormat( "CN08A" );
                    else if( chCount == 2 ) sb.AppendFormat( "CN02E" );
                    break;
                case functionType.SC:
                    sb.AppendFormat( "SC04" );
                    break;
            }

            // An unlisted function type also returns the prefix alone, for example "ce".
            return sb.ToString();
        }
    }
}
