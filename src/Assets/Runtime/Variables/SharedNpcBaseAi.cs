using System.Collections.Generic;
using BehaviorDesigner.Runtime;

namespace Assets.Runtime.Variables
{
    /// <summary>A tree variable holding a list of characters' AI; its list is never null.</summary>
    public class SharedNpcBaseAi : SharedVariable<List<NpcBaseAi>>
    {
        public SharedNpcBaseAi()
        {
            mValue = new List<NpcBaseAi>();
        }

        public new List<NpcBaseAi> Value
        {
            get { return mValue ?? (mValue = new List<NpcBaseAi>()); }
            set { mValue = value ?? new List<NpcBaseAi>(); }
        }
    }
}
