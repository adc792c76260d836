// Engine stand-in (not the text package itself): a text label and a dropdown, holding their values.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : Behaviour
    {
        public string text { get; set; }
    }

    // value -1 means that nothing is selected.
    public class TMP_Dropdown : Behaviour
    {
        public int value { get; set; }
    }
}
