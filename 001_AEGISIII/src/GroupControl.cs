/*
 * Holds one app group from the root AppSetup.ini and keeps its AppControl list sorted by ascending
 * Order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace AEGISIII
{
    public class GroupControl
    {
        public GroupControl()
        {
            Id = 0;
            Caption = null;
            IconPath = null;
            Tooltip = null;
            AppControls = new List<AppControl>();
            AppControls.Clear();
        }

        /// <summary>
        /// Inserts before the first app with a strictly greater Order, so ties keep arrival order;
        /// e.g. Orders [1,3,3] plus 2 lands at index 1, plus 3 at the end. A null ac throws inside
        /// the loop and yields false.
        /// </summary>
        public bool Add(AppControl ac)
        {
            int i = 0;
            try
            {
                for(i=0;i< AppControls.Count();i++)
                {
                    if (0 > (ac.Order.CompareTo(AppControls[i].Order)))
                    {
                        break;
                    }
                }

                AppControls.Insert(i, ac);
                return true;
            }
            catch(Exception)
            {

            }

            return false;
        }

        public UInt32 Id { get; set; }
        public string Caption { get; set; }
        public string IconPath { get; set; }
        public string Tooltip { get; set; }
        public List<AppControl> AppControls { get; set; }
    }
}
