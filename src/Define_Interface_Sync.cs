using System.ComponentModel;
namespace ElvaVia
{
    /// <summary>
    /// Both limits are ints, not the doubles used for positions elsewhere. Torque_Limit_Enable is
    /// an int rather than a bool, so callers compare it with a value instead of true or false. The
    /// interface does not require N and P to be ordered or to share a sign.
    /// </summary>
    public interface iTorqueLimit
    {
        /// <summary>
        /// N
        /// </summary>
        int Torque_Limit_N { get; set; }

        /// <summary>
        /// P
        /// </summary>
        int Torque_Limit_P { get; set; }

        /// <summary>
        /// Enable
        /// </summary>
        int Torque_Limit_Enable { get; set; }
    }

    /// <summary>
    /// interface 
    /// </summary>
    public interface iSyncMotion
    {
        /// <summary>
        /// 타축과 동기구동 여부를 설정합니다.
        /// </summary>
        [Category("\t\tSyncMode")]
        [DisplayName("Sync Enable")]
        [Description("타축과 동기구동 여부를 설정합니다.")]
        [ReadOnly(false)]
        [Browsable(true)]
        bool Sync_Enable { get; set; }

        /// <summary>
        /// 연결할 참조 축 설정
        /// </summary>
        int Sync_RefAxis { get; set; }

        /// <summary>
        /// Position or Speed Sync
        /// 0 : Speed Sync, 1: Position Sync
        /// </summary>
        int Sync_Type { get; set; }

        /// <summary>
        /// Sync 방법 설정
        /// 0 : same speed
        /// 1 : same dir, same speed
        /// 2 : späcial disabled 
        /// 3 : NMA similar position
        /// 4 : NMA same position
        /// 5 : NMA similar position with startup speed compensation
        /// 6 : NMA same position with startup speed compensation
        /// </summary>
        int Sync_Method { get; set; }

        /// <summary>
        /// Sync 위치 설정, Sync_Type이 1인 경우에만 적용
        /// </summary>
        double Sync_Position { get; set; }
    }

    /// <summary>
    /// interface 설명
    /// </summary>
    public interface iCommState
    {
        /// <summary>
        /// 통신 상태
        /// </summary>
        int CommState { get; }
    }
}
