using UnityEngine.UI;

namespace Quiz
{
    /// <summary>
    /// An answer button of the quiz; its label is the TextMeshProUGUI in its children.
    /// </summary>
    public class UIButton : Button
    {
    }
}
