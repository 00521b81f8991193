/*
 * Builds the Vqr tournament screen from views that share one view manager and container, taken in
 * Awake from SlotManager<TourVqrManager>. Sub-game views track whether they are playing and
 * remember a last game. PlayResume runs one step: free spin and auto spin each ask the view
 * manager for one spin, and the bonus view shows its panel. The spin view starts the reels and the
 * hub spin together, then uses the stored SpinData after the reels stop to pick an effect and how
 * long the win shows.
 */
using System.Collections;
using Assets.Scripts.Manager.Tournament.VqrTour.Manager;
using Assets.Scripts.Model.Tournament.HangvangTour;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Manager.Tournament.VqrTour.View
{
    /// <summary>A part of the Vqr tournament screen: reaches its view manager and container.</summary>
    public class VqrTourBaseView : MonoBehaviour
    {
        protected VqrTourViewManager viewManager;
        protected VqrTourViewContainer container;

        /// <summary>
        /// Unity runs every Awake before any Start, so the subclasses' Start methods can use
        /// container. TourVqrManager's Views must already exist at this point.
        /// </summary>
        public virtual void Awake()
        {
            viewManager = SlotManager<TourVqrManager>.Instance.Views;
            container = viewManager.container;
        }

        public virtual void Start()
        {
        }
    }

    /// <summary>
    /// A Vqr round that SlotManager stacks; each concrete round says what one play does.
    /// </summary>
    public abstract class VqrTourSubGameView : VqrTourBaseView, ISubGame
    {
        private bool isPlaying;
        private ISubGame lastGame;

        public abstract void PlayOne();

        public void PlayStart()
        {
            isPlaying = true;
        }

        public void PlayPause()
        {
            isPlaying = false;
        }

        public void PlayResume()
        {
            isPlaying = true;
            PlayOne();
        }

        public void PlayFast()
        {
        }

        public void PlayReset()
        {
            isPlaying = false;
        }

        public void PlayLostConnect()
        {
        }

        public bool IsPlaying()
        {
            return isPlaying;
        }

        void ISubGame.SetLastGame(ISubGame subGame)
        {
            // A game never stores itself as its own last game; passing itself leaves the earlier
            // value in place.
            if (!ReferenceEquals(subGame, this))
            {
                lastGame = subGame;
            }
        }

        ISubGame ISubGame.GetLastGame()
        {
            return lastGame;
        }
    }

    /// <summary>The Vqr normal spin: asks the hub for a spin and shows its win once the reels stop.</summary>
    public class VqrTourSpinView : VqrTourSubGameView, IView
    {
        public bool IsAutoSpin;
        private SpinData _spinData;

        public override void Start()
        {
            container.BtnStartSpin.ClickListener(StartSpin);
        }

        public void Show()
        {
            container.PanelNormalPlay.SetActive(true);
        }

        public void Hide()
        {
            container.PanelNormalPlay.SetActive(false);
        }

        public override void PlayOne()
        {
        }

        public void StartSpin()
        {
            var game = SlotManager<TourVqrManager>.Instance.GamePlayer;
            // Refuses the spin when there is no game, or when the balance is zero in a started
            // session (SessionId above 0) and free spins are off. && binds before ||, and a null
            // game returns before its fields are read.
            if (game == null || game.Balance == 0 && game.SessionId > 0 && !viewManager.IsFreeSpin)
            {
                return;
            }
            viewManager.effect.Hide_Trung_Lon();
            viewManager.effect.Hide_No_Quy();
            // Flags are set and the play buttons disabled before the requests go out, so a second
            // click cannot start another spin meanwhile.
            viewManager.IsSpinDone = false;
            viewManager.ResetAtNewSpin();
            container.DisablePlayButtons();
            VqrTourSpinManager.Instance.StartSpin();
            SlotManager<TourVqrManager>.Instance.Hub.Spin();
        }

        public void GetData(SpinData spin)
        {
            _spinData = spin;
        }

        public void ShowEffectAfterSpinDone()
        {
            if (_spinData == null) return;
            // A jackpot takes the first branch. Otherwise a prize of at least 50 times
            // VqrTourRoomBet shows EffectTrungLon: in room 2 that means 50000 or more.
            if (_spinData.IsWinJackpot)
                StartCoroutine(viewManager.effect.Show_No_Quy());
            else if (_spinData.PrizeValue >= 50 * VqrTourRoomBet())
                StartCoroutine(viewManager.effect.Show_Trung_Lon());
        }

        public void ShowWinPrize()
        {
            StartCoroutine(IEShowWinPrize());
        }

        public void ShowPrizeValues()
        {
            if (_spinData == null) return;
            container.TxtPrizeValue.StartIncreaseTo(_spinData.PrizeValue);
            container.TxtWin.text = SlotManager<TourVqrManager>.Instance.GamePlayer.TotalScore.NumberGroup();
        }

        private IEnumerator IEShowWinPrize()
        {
            // Waits 2 seconds when there is a prize and 0.5 seconds otherwise before calling
            // OnShowWinDone.
            yield return new WaitForSeconds(_spinData != null && _spinData.PrizeValue > 0 ? 2f : 0.5f);
            viewManager.OnShowWinDone();
        }

        /// <summary>
        /// Room 1 gives 100, room 2 gives 1000, and any other room id gives 10000.
        /// </summary>
        private long VqrTourRoomBet()
        {
            switch (SlotManager<TourVqrManager>.Instance.RoomID)
            {
                case 1: return 100;
                case 2: return 1000;
                default: return 10000;
            }
        }
    }

    /// <summary>The Vqr menu of the playing screen: the auto-spin count and the way back to the lobby.</summary>
    public class VqrTourMenuPlayView : VqrTourBaseView, IView
    {
        public int AutoSpinTime;

        public override void Start()
        {
            container.BtnSanh.ClickListener(ReturnLobby);
        }

        public void Show()
        {
            container.PanelMenu.SetActive(true);
        }

        public void Hide()
        {
            container.PanelMenu.SetActive(false);
        }

        public void ReturnLobby()
        {
            // The hub is reset before the restart leaves the table.
            SlotManager<TourVqrManager>.Instance.Hub.Reset();
            GameManager.Instance.RestartGame();
        }
    }

    /// <summary>The Vqr bonus game's panel.</summary>
    public class VqrTourBonusGameView : VqrTourSubGameView, IView
    {
        public void Show()
        {
            // The play buttons stay disabled while the bonus panel is up, and Hide turns them back
            // on.
            container.DisablePlayButtons();
            container.PanelBonusGame.SetActive(true);
        }

        public void Hide()
        {
            container.PanelBonusGame.SetActive(false);
            container.EnablePlayButtons();
        }

        public override void PlayOne()
        {
            Show();
        }
    }

    /// <summary>The Vqr free spins: one spin a play until the count runs out, then their total.</summary>
    public class VqrTourFreeSpinView : VqrTourSubGameView, IView
    {
        public Text TxtTotalPrize;

        public void Show()
        {
            container.DisablePlayButtons();
            container.PanelFreeSpin.SetActive(true);
            // Shows the view manager's free spin count at the moment the panel opens; nothing here
            // refreshes it.
            container.TxtFreeSpin.text = viewManager.FreeSpinCount.ToString();
        }

        public void Hide()
        {
            container.PanelFreeSpin.SetActive(false);
            container.EnablePlayButtons();
        }

        public override void PlayOne()
        {
            viewManager.FreeSpinOnce();
        }

        public void ShowFreeSpinUpdate()
        {
            if (TxtTotalPrize != null)
            {
                TxtTotalPrize.text = viewManager.TotalFreeSpinPrize.NumberGroup();
            }
            // Hides the panel, then asks SlotManager to resume the last game, passing this view.
            Hide();
            SlotManager<TourVqrManager>.Instance.ResumeLastGame(this);
        }
    }

    /// <summary>The Vqr auto spin: each play is one spin of the count the menu holds.</summary>
    public class VqrTourAutoSpinView : VqrTourSubGameView, IView
    {
        public override void Start()
        {
            // Registers itself with SlotManager as the auto spin game when it starts.
            SlotManager<TourVqrManager>.Instance.SetAutoSpinGame(this);
        }

        public void Show()
        {
            container.TxtAutoSpinCount.gameObject.SetActive(true);
        }

        public void Hide()
        {
            container.TxtAutoSpinCount.gameObject.SetActive(false);
        }

        public override void PlayOne()
        {
            viewManager.AutoSpinOnce();
        }
    }
}
