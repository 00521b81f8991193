/*
 * Pairs an account ID with the action codes it may use.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Model.TienLenMienNam
{
    public class State
    {
        public long AccountId { get; set; }
        public List<int> AllowedActions { get; set; }
    }
}
