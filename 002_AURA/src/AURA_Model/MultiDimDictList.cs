    /*
     * Maps integer keys to lists of integers, with no added members.
     */
    using System.Collections.Generic;

    namespace AURA.AURA_Model{

        using System.Collections.Generic;

        public class MultiDimDictList : Dictionary<int, List<int>> 
        {
        }
}
