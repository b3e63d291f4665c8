/*
 * Holds update progress as plain mutable values: byte counts for the whole update and for the
 * current file, the current component's position, a status text and a stage value. It contains no
 * logic, and every property only reads or writes its backing field.
 */
namespace FenroTor.SysForm
{
    /// <summary>
    /// UpdateSystemThread reuses one instance for every event in a run, so a handler that keeps the
    /// reference sees later changes unless it copies the values.
    /// </summary>
    public class DownLoadProgressChangedArgs
    {
        private int m_totalMax;
        private int m_currentMax;
        private int m_currentValue;
        private int m_totalValue;
        private int m_currentComponentNO;
        private int m_totalComponent;
        private string m_Message;
        private DownLoadProgressStateType m_stateType;

        /// <summary>
        /// Set to the sum of the components' declared byte sizes, and UpdateSystemThread keeps
        /// TotalValue clamped to it.
        /// </summary>
        public int TotalMax
        {
            get
            {
                return this.m_totalMax;
            }
            set
            {
                this.m_totalMax = value;
            }
        }

        public int TotalValue
        {
            get
            {
                return this.m_totalValue;
            }
            set
            {
                this.m_totalValue = value;
            }
        }

        /// <summary>
        /// Per-file maximum and progress come from the latest download callback, and CurrentValue
        /// drops to 0 when that callback reports a total of -1.
        /// </summary>
        public int CurrentMax
        {
            get
            {
                return this.m_currentMax;
            }
            set
            {
                this.m_currentMax = value;
            }
        }

        public int CurrentValue
        {
            get
            {
                return this.m_currentValue;
            }
            set
            {
                this.m_currentValue = value;
            }
        }

        /// <summary>
        /// 1-based number of the component being downloaded, out of TotalComponent.
        /// </summary>
        public int CurrentComponentNO
        {
            get
            {
                return this.m_currentComponentNO;
            }
            set
            {
                this.m_currentComponentNO = value;
            }
        }

        public int TotalComponent
        {
            get
            {
                return this.m_totalComponent;
            }
            set
            {
                this.m_totalComponent = value;
            }
        }

        /// <summary>
        /// Null during progress ticks, so handlers should check it before displaying it.
        /// </summary>
        public string Message
        {
            get
            {
                return this.m_Message;
            }
            set
            {
                this.m_Message = value;
            }
        }

        public DownLoadProgressStateType StateType
        {
            get
            {
                return this.m_stateType;
            }
            set
            {
                this.m_stateType = value;
            }
        }
    }
}
