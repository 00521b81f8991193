// Stand-in for Lean Localization (namespace Lean): a phrase table in memory, empty unless a test fills it;
// a localized text writes its phrase's translation into the Text beside it.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Lean
{
    public class LeanTranslation
    {
        public string Text;
    }

    public static class LeanLocalization
    {
        public static readonly Dictionary<string, LeanTranslation> Translations = new Dictionary<string, LeanTranslation>();

        /// <summary>The phrase's translation; a phrase with none reads as its name.</summary>
        public static string GetTranslationText(string phraseName)
        {
            LeanTranslation translation;
            return Translations.TryGetValue(phraseName ?? string.Empty, out translation) ? translation.Text : phraseName;
        }
    }

    public class LeanLocalizedText : MonoBehaviour
    {
        public string PhraseName;

        public bool CheckExistKey(string key)
        {
            return key != null && LeanLocalization.Translations.ContainsKey(key);
        }

        public void SetPhraseName(string phraseName)
        {
            PhraseName = phraseName;
            var text = GetComponent<Text>();
            if (text != null) text.text = LeanLocalization.GetTranslationText(phraseName);
        }
    }
}
