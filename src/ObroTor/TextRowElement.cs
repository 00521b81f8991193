using UnityEngine;
using UnityEngine.UI;

namespace ObroTor
{
    /// <summary>
    /// A row of a list popup: one Text a column, found by name and filled in column order.
    /// </summary>
    public class TextRowElement : MonoBehaviour
    {
        private Text[] columns;

        protected void FindColumns(params string[] names)
        {
            columns = new Text[names.Length];
            for (int i = 0; i < names.Length; i++)
            {
                columns[i] = MiniDragonUtils.FindChildByName<Text>(gameObject, names[i]);
            }
        }

        protected void ShowColumns(params string[] values)
        {
            for (int i = 0; i < values.Length; i++)
            {
                columns[i].text = values[i];
            }
        }
    }
}
