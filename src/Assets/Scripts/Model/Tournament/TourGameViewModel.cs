using System.Collections.Generic;

namespace Assets.Scripts.Model.Tournament
{
    /// <summary>
    /// The ranking of a running session.
    /// </summary>
    public class TourGameViewModel
    {
        public List<GameViewModel> List { get; set; }
    }
}
