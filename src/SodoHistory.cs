/*
 * Shows a paged account history list. Enabling the object fetches page 1, and the page manager's
 * load callback is wired to fetch any other page. Each response is written into a fixed pool of
 * row objects. The first response after enabling also tells the page manager how many pages there
 * are.
 */
using Assets.Scripts.Model.SoDo;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SodoHistory : MonoBehaviour
{
    public PageManager pagemanager;

    public List<SodoLineHistory> lsline = new List<SodoLineHistory>();

    /// <summary>
    /// Set once the page total has been sent to the page manager; OnEnable clears it so the total
    /// is recomputed on each enable.
    /// </summary>
    bool _isInit = false;

    // Use this for initialization
    void Start()
    {
        pagemanager.CallLoadPage = LoadPage;
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnEnable()
    {
        _isInit = false;

        LoadPage(1);        
    }
    void OnDisable()
    {

    }

    void LoadPage(int page)
    {
        BDontDestroySingleton<GameManager>.Instance.Connector.AccountHistory_GetAPI(page, (response) =>
        {
            if (!_isInit)
            {
                // Rounds up with a page size of 10: a totalCount of 25 gives 2 plus 1 for the
                // remainder, so 3 pages; 20 gives exactly 2.
                int pageTotal = response.totalCount / 10;
                if (response.totalCount % 10 > 0)
                {
                    pageTotal++;
                }
                pagemanager.LoadTotalPage(pageTotal);
                _isInit = true;
            }

            // Hides every row first, so rows left over from a longer earlier page do not stay
            // visible.
            for (int ig = 0; ig < lsline.Count; ig++)
            {
                lsline[ig].gameObject.SetActive(false);
            }

            // Rows are indexed by response position, so lsline must hold at least as many rows as
            // entries returned.
            for (int i = 0; i < response.list.Count; i++)
            {
                lsline[i].txtSesstion.text = response.list[i].turnID.ToString();

                lsline[i].txtTime.text = response.list[i].createdDate.ToString("HH:mm:ss") + " - " + response.list[i].createdDate.ToString("dd/MM/yyyy");

                lsline[i].txtStep.text = response.list[i].step.ToString();

                lsline[i].txtGate.text = ConvertGate(response.list[i].locationID);

                lsline[i].txtResult.text = response.list[i].number.ToString();
                // Colours by the number's remainder mod 3: 1 is red, 2 is orange, 0 is green, so 7
                // is red. A negative number matches none of these and keeps its previous colour.
                if (response.list[i].number % 3 == 1)
                {
                    lsline[i].txtResult.color = Color.red;
                }
                if (response.list[i].number % 3 == 2)
                {
                    lsline[i].txtResult.color = new Color(255 / 255f, 159 / 255f, 9 / 255f, 1);
                }
                if (response.list[i].number % 3 == 0)
                {
                    lsline[i].txtResult.color = Color.green;
                }

                lsline[i].txtReward.text = Utils.NumberGroup(response.list[i].prizeValue);

                lsline[i].txtDetail.text = ConvertBetType(response.list[i].betType);

                lsline[i].gameObject.SetActive(true);
            } 

        }, (fail) =>
        {

        });
    }

    /// <summary>
    /// Location IDs 1 to 11 map to labels; 0 and any other value give an empty string.
    /// </summary>
    string ConvertGate(int locationID)
    {
        switch (locationID)
        {
            case 0:
                return string.Empty;
            case 1:
                return "Tăng";
            case 2:
                return "Giảm";
            case 3:
                return "Đỏ";
            case 4:
                return "Xanh";
            case 5:
                return "Vàng";
            case 6:
                return "Đỏ Tăng";
            case 7:
                return "Xanh Tăng";
            case 8:
                return "Vàng Tăng";
            case 9:
                return "Đỏ Giảm";
            case 10:
                return "Xanh Giảm";
            case 11:
                return "Vàng Giảm";
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Bet types 0 to 4 map to labels; any other value gives an empty string.
    /// </summary>
    string ConvertBetType(int betType)
    {
        switch (betType)
        {
            case 0:
               return "Bắt Đầu";
            case 1:
                return "Đặt cược";
            case 2:
                return "Đổi vận";
            case 3:
                return "50/50";
            case 4:
                return "Ăn non";
            default:
                return string.Empty;
        }
    }
}

/// <summary>
/// Text fields of one history row, filled in by LoadPage.
/// </summary>
public class SodoLineHistory : MonoBehaviour
{
    public Text txtSesstion;
    public Text txtTime;
    public Text txtStep;
    public Text txtGate;
    public Text txtResult;
    public Text txtReward;
    public Text txtDetail;
}
