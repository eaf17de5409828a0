namespace Logic
{
    /// <summary>
    /// Holds the mode of the match being played or about to be played. The time-limited modes
    /// (solo and team) end on the room timer; every other mode ends on its own rules.
    /// </summary>
    public class ModeManager
    {
        private EModeType m_eModeType = EModeType.eOneUnlimited;

        public EModeType getModeType()
        {
            return m_eModeType;
        }

        public void setModeType(EModeType type)
        {
            m_eModeType = type;
        }

        public bool getModeLimited()
        {
            return m_eModeType == EModeType.eOneLimited || m_eModeType == EModeType.eTeamLimited;
        }
    }
}
