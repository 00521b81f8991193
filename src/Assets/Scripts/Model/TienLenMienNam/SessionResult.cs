/*
 * Wraps the per-player result list for one Tien Len session.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Model.TienLenMienNam
{
    public class SessionResult
    {
        public List<TienLenResult> ResultList { get; set; }
    }
}
