/*
 * Builds a row of tab buttons by cloning btnSampleHeader once for each enabled EnableButton index
 * (5, 6, 8, 9, 16), and pairs each button with a panel prefab loaded from Resources under
 * PrefabsPath. Start builds the header. Once IsSatisfyCondition holds, ShowTieu runs InitTieu a
 * single time to create the panels, hide them and open the first enabled tab. Every Show method
 * first calls Clear, so at most one button is disabled as the selected tab and one panel is
 * visible. Indices 9 and 16 share one panel, and a panel that throws while being created removes
 * every header button.
 */
using System;
using DraleTiaPlugin;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PanelTieu : MonoBehaviour
{
    public Button btnMuaThe;
    public Button btnNapTruoc;
    public Button btnNapSau;
    public Button btnNormelorToZdo;
    public Button btnNormelorToPen;
    /// <summary>
    /// Template only: each header button is a clone of it, and it is destroyed once the header is
    /// built, so nothing may use it afterwards.
    /// </summary>
    public Button btnSampleHeader;
    public GameObject panelMuaThe;
    public GameObject panelNapTruoc;
    public GameObject panelNapSau;
    public GameObject panelNormelorToZdo;
    public GameObject panelNap;

    /// <summary>
    /// Set at the end of InitTieu; ShowTieu checks it so the panels are created only on the first
    /// call that passes the condition.
    /// </summary>
    private bool isInit;
    /// <summary>
    /// Guards InitButtonHeader, which runs from both Start and InitTieu; without it the second run
    /// would clone the destroyed template and duplicate the buttons.
    /// </summary>
    private bool isInitHeader = false;
    void Start()
    {
        InitButtonHeader();
    }

    private void InitButtonHeader()
    {
        // The header is built only if the PanelMuaThe prefab exists; otherwise isInitHeader stays
        // false and the template is kept, so the later call from InitTieu tries again. Each button
        // also needs a non-empty AssetPrefabsNapPath.
        if (!isInitHeader && Resources.Load<GameObject>(string.Format("{0}/PanelMuaThe", GameManager.GameConfig.DomainConfig.PrefabsPath)) != null)
        {
            if (GameManager.GameConfig.ButtonConfig.EnableButton[5] && !string.IsNullOrEmpty(GameManager.GameConfig.DomainConfig.AssetPrefabsNapPath))
            {
                // Clone the template, set its label and reparent it beside the template; resetting
                // local position and scale after SetParent drops any offset or scaling carried
                // over from the world-space placement.
                btnMuaThe = Instantiate(btnSampleHeader);
                var btnMuaText = Utils.Base64Decode("TXVhIE3DoyBUaOG6uw==");
                btnMuaThe.GetComponentInChildren<Text>().text = btnMuaText;
                btnMuaThe.transform.SetParent(btnSampleHeader.transform.parent);
                btnMuaThe.transform.localPosition = Vector3.zero;
                btnMuaThe.transform.localScale = Vector3.one;
                // Moving to last sibling puts each new button after the ones made before it, so
                // the header order is 5, 6, 8, 9, 16.
                btnMuaThe.transform.SetAsLastSibling();
                btnMuaThe.onClick.AddListener(ShowMuaThe);
                btnMuaThe.gameObject.SetActive(true);
            }

            if (GameManager.GameConfig.ButtonConfig.EnableButton[6] && !string.IsNullOrEmpty(GameManager.GameConfig.DomainConfig.AssetPrefabsNapPath))
            {
                btnNapTruoc = Instantiate(btnSampleHeader);
                var btnNapTruocText = Utils.Base64Decode("TuG6oXAgdGnhu4FuIHRy4bqjIHRyxrDhu5tj");
                btnNapTruoc.GetComponentInChildren<Text>().text = btnNapTruocText;
                btnNapTruoc.transform.SetParent(btnSampleHeader.transform.parent);
                btnNapTruoc.transform.localPosition = Vector3.zero;
                btnNapTruoc.transform.localScale = Vector3.one;
                btnNapTruoc.transform.SetAsLastSibling();
                btnNapTruoc.onClick.AddListener(ShowNapTruoc);
                btnNapTruoc.gameObject.SetActive(true);
            }

            if (GameManager.GameConfig.ButtonConfig.EnableButton[8] && !string.IsNullOrEmpty(GameManager.GameConfig.DomainConfig.AssetPrefabsNapPath))
            {
                btnNapSau = Instantiate(btnSampleHeader);
                var btnNapSauText = Utils.Base64Decode("TuG6oXAgdGnhu4FuIHRy4bqjIHNhdQ==");
                btnNapSau.GetComponentInChildren<Text>().text = btnNapSauText;
                btnNapSau.transform.SetParent(btnSampleHeader.transform.parent);
                btnNapSau.transform.localPosition = Vector3.zero;
                btnNapSau.transform.localScale = Vector3.one;
                btnNapSau.transform.SetAsLastSibling();
                btnNapSau.onClick.AddListener(ShowNapSau);
                btnNapSau.gameObject.SetActive(true);
            }

            if (GameManager.GameConfig.ButtonConfig.EnableButton[9] && !string.IsNullOrEmpty(GameManager.GameConfig.DomainConfig.AssetPrefabsNapPath))
            {
                // Indices 9 and 16 get separate buttons even though both open panelNormelorToZdo.
                btnNormelorToZdo = Instantiate(btnSampleHeader);
                var btnNormelorToZdoText = Utils.Base64Decode("xJDhu5VpIFJpayBzYW5nIFpkbw==");
                btnNormelorToZdo.GetComponentInChildren<Text>().text = btnNormelorToZdoText;
                btnNormelorToZdo.transform.SetParent(btnSampleHeader.transform.parent);
                btnNormelorToZdo.transform.localPosition = Vector3.zero;
                btnNormelorToZdo.transform.localScale = Vector3.one;
                btnNormelorToZdo.transform.SetAsLastSibling();
                btnNormelorToZdo.onClick.AddListener(ShowNormelorToZdo);
                btnNormelorToZdo.gameObject.SetActive(true);
            }

            if (GameManager.GameConfig.ButtonConfig.EnableButton[16] && !string.IsNullOrEmpty(GameManager.GameConfig.DomainConfig.AssetPrefabsNapPath))
            {
                btnNormelorToPen = Instantiate(btnSampleHeader);
                var btnNormelorToPenText = Utils.Base64Decode("xJDhu5VpIFJpayBzYW5nIFBlbg==");
                btnNormelorToPen.GetComponentInChildren<Text>().text = btnNormelorToPenText;
                btnNormelorToPen.transform.SetParent(btnSampleHeader.transform.parent);
                btnNormelorToPen.transform.localPosition = Vector3.zero;
                btnNormelorToPen.transform.localScale = Vector3.one;
                btnNormelorToPen.transform.SetAsLastSibling();
                btnNormelorToPen.onClick.AddListener(ShowNormelorToPen);
                btnNormelorToPen.gameObject.SetActive(true);
            }

            isInitHeader = true;
            // The template is destroyed even when no button was enabled; Unity performs the
            // destruction at the end of the frame, not immediately.
            Destroy(btnSampleHeader.gameObject);
        }
    }

    /// <summary>
    /// Clear re-enables every button and hides every panel; then the clicked button is made
    /// non-interactable to mark the selected tab, and its panel is shown if it was created.
    /// </summary>
    void ShowMuaThe()
    {
        Clear();
        btnMuaThe.interactable = false;
        if (panelMuaThe)
        {
            panelMuaThe.SetActive(true);
        }
    }

    void ShowNapTruoc()
    {
        Clear();
        btnNapTruoc.interactable = false;
        if (panelNapTruoc)
        {
            panelNapTruoc.SetActive(true);
        }
    }

    /// <summary>
    /// Zdo and Pen share panelNormelorToZdo; LoadUI picks the currency before the panel is shown, so the
    /// same panel serves both tabs.
    /// </summary>
    void ShowNormelorToZdo()
    {
        Clear();
        btnNormelorToZdo.interactable = false;
        if (panelNormelorToZdo)
        {
            // The shared prefab must carry PanelChangeNormelorToOther; LoadUI runs before
            // SetActive so the panel is set to ZDO before it appears.
            var panelNormelorToZdoChange = panelNormelorToZdo.GetComponent<PanelChangeNormelorToOther>();
            panelNormelorToZdoChange.LoadUI(PanelChangeNormelorToOther.KindMoney.ZDO);
            panelNormelorToZdo.SetActive(true);
        }
    }

    void ShowNapSau()
    {
        Clear();
        btnNapSau.interactable = false;
        if (panelNapSau)
        {
            panelNapSau.SetActive(true);        
        }
    }

    void ShowNormelorToPen()
    {
        Clear();
        btnNormelorToPen.interactable = false;
        if (panelNormelorToZdo)
        {
            var panelNormelorToZdoChange = panelNormelorToZdo.GetComponent<PanelChangeNormelorToOther>();
            // Same shared panel as the Zdo tab, loaded with PEN instead.
            panelNormelorToZdoChange.LoadUI(PanelChangeNormelorToOther.KindMoney.PEN);
            panelNormelorToZdo.SetActive(true);
        }
    }

    /// <summary>
    /// Unity's overloaded null checks treat destroyed objects as false, so buttons removed by
    /// DestroyHeader or never created are skipped. Hiding panelNormelorToZdo covers both the Zdo
    /// and Pen tabs.
    /// </summary>
    void Clear()
    {
        if (btnMuaThe && btnMuaThe.gameObject)
        {
            btnMuaThe.interactable = true;
        }

        if (btnNapSau && btnNapSau.gameObject)
        {
            btnNapSau.interactable = true;
        }

        if (btnNapTruoc && btnNapTruoc.gameObject)
        {
            btnNapTruoc.interactable = true;
        }

        if (btnNormelorToZdo && btnNormelorToZdo.gameObject)
        {
            btnNormelorToZdo.interactable = true;
        }

        if (btnNormelorToPen != null && btnNormelorToPen.gameObject)
        {
            btnNormelorToPen.interactable = true;
        }

        if (panelNapTruoc)
        {
            panelNapTruoc.SetActive(false);
        }

        if (panelNapSau)
        {
            panelNapSau.SetActive(false);
        }

        if (panelMuaThe)
        {
            panelMuaThe.SetActive(false);
        }

        if (panelNormelorToZdo)
        {
            panelNormelorToZdo.SetActive(false);
        }
    }

    /// <summary>
    /// Called when any panel fails to build, it removes all header buttons, not only the one for
    /// the failed panel; the fields still reference the destroyed objects.
    /// </summary>
    private void DestroyHeader()
    {
        if (btnMuaThe)
        {
            Destroy(btnMuaThe.gameObject);
        }

        if (btnNapTruoc)
        {
            Destroy(btnNapTruoc.gameObject);
        }

        if (btnNapSau)
        {
            Destroy(btnNapSau.gameObject);
        }
        

        if (btnNormelorToZdo)
        {
            Destroy(btnNormelorToZdo.gameObject);
        }

        if (btnNormelorToPen)
        {
            Destroy(btnNormelorToPen.gameObject);
        }
    }

    /// <summary>
    /// Returns without effect when IsSatisfyCondition is false. After the first run later calls do
    /// nothing, so reopening does not re-select a tab.
    /// </summary>
    public void ShowTieu()
    {
        if (!GameManager.Instance.IsSatisfyCondition)
        {
            return;
        }

        if (!isInit)
        {
            InitTieu();
        }
    }

    public void InitTieu()
    {
        // Header first, so the buttons used by the tab selection at the end exist; this does
        // nothing if Start already built it.
        InitButtonHeader();
        // Each panel is created in its own try block so one failure does not stop the rest;
        // Instantiate throws when Resources.Load finds no prefab and returns null. Unlike the
        // buttons, the panels do not check AssetPrefabsNapPath.
        if (GameManager.GameConfig.ButtonConfig.EnableButton[5])
        {
            try
            {
                panelMuaThe = Instantiate(Resources.Load<GameObject>(string.Format("{0}/PanelMuaThe", GameManager.GameConfig.DomainConfig.PrefabsPath)));
                // Parented to this object and kept hidden until its tab is selected.
                panelMuaThe.transform.SetParent(gameObject.transform);
                panelMuaThe.transform.localPosition = Vector3.zero;
                panelMuaThe.transform.localScale = Vector3.one;
                panelMuaThe.transform.SetAsLastSibling();
                panelMuaThe.SetActive(false);
            }
            catch (Exception e)
            {
                // The field is cleared so Clear and the Show methods skip it, and the whole header
                // is removed.
                Debug.LogError(e.Message);
                panelMuaThe = null;
                DestroyHeader();
            }
        }

        if (GameManager.GameConfig.ButtonConfig.EnableButton[8])
        {
            try
            {
                panelNapSau = Instantiate(Resources.Load<GameObject>(string.Format("{0}/PanelTraSau", GameManager.GameConfig.DomainConfig.PrefabsPath)));
                panelNapSau.transform.SetParent(gameObject.transform);
                panelNapSau.transform.localPosition = Vector3.zero;
                panelNapSau.transform.localScale = Vector3.one;
                panelNapSau.transform.SetAsLastSibling();
                panelNapSau.SetActive(false);
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
                panelNapSau = null;
                DestroyHeader();
            }
        }


        if (GameManager.GameConfig.ButtonConfig.EnableButton[6])
        {
            try
            {
                panelNapTruoc = Instantiate(Resources.Load<GameObject>(string.Format("{0}/PanelTraTruoc", GameManager.GameConfig.DomainConfig.PrefabsPath)));
                panelNapTruoc.transform.SetParent(gameObject.transform);
                panelNapTruoc.transform.localPosition = Vector3.zero;
                panelNapTruoc.transform.localScale = Vector3.one;
                panelNapTruoc.transform.SetAsLastSibling();
                panelNapTruoc.SetActive(false);
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
                panelNapTruoc = null;
                DestroyHeader();
            } 
        }

        // One panel serves either index 9 or 16.
        if (GameManager.GameConfig.ButtonConfig.EnableButton[9] || GameManager.GameConfig.ButtonConfig.EnableButton[16])
        {
            try
            {
                panelNormelorToZdo = Instantiate(Resources.Load<GameObject>(string.Format("{0}/PaneNormelorToZdo", GameManager.GameConfig.DomainConfig.PrefabsPath)));
                panelNormelorToZdo.transform.SetParent(gameObject.transform);
                panelNormelorToZdo.transform.localPosition = Vector3.zero;
                panelNormelorToZdo.transform.localScale = Vector3.one;
                panelNormelorToZdo.transform.SetAsLastSibling();
                panelNormelorToZdo.SetActive(false);
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
                panelNormelorToZdo = null;
                DestroyHeader();
            }   
        }

        // Set even if some panels failed, so ShowTieu will not retry them.
        isInit = true;
        // Opens the first enabled tab in the order 5, 8, 6, 9, 16, which differs from the header
        // order: with 5 disabled and both 6 and 8 enabled, NapSau (index 8) opens although the
        // NapTruoc button comes before it.
        if (GameManager.GameConfig.ButtonConfig.EnableButton[5])
        {
            btnMuaThe.interactable = false;
            if (panelMuaThe)
            {
                panelMuaThe.SetActive(true);            
            }
        }
        else if (GameManager.GameConfig.ButtonConfig.EnableButton[8])
        {
            btnNapSau.interactable = false;
            if (panelNapSau)
            {
                panelNapSau.SetActive(true);
            }
        }
        else if (GameManager.GameConfig.ButtonConfig.EnableButton[6])
        {
            btnNapTruoc.interactable = false;
            if (panelNapTruoc)
            {
                panelNapTruoc.SetActive(true);
            }
        }
        else if (GameManager.GameConfig.ButtonConfig.EnableButton[9])
        {
            // Unlike ShowNormelorToZdo, this opens the shared panel without calling LoadUI, so it shows
            // whatever currency state the panel already has.
            btnNormelorToZdo.interactable = false;
            if (panelNormelorToZdo)
            {
                panelNormelorToZdo.SetActive(true);
            }
        }
        else if (GameManager.GameConfig.ButtonConfig.EnableButton[16])
        {
            // As in the index-9 branch, the shared panel opens without LoadUI.
            btnNormelorToPen.interactable = false;
            if (panelNormelorToZdo)
            {
                panelNormelorToZdo.SetActive(true);
            }
        }
    }   

}
