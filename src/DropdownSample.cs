/*
 * Shows both dropdowns' selected indices in a label when the button is clicked, or an error if the
 * placeholder dropdown has no selection.
 */
using TMPro;
using UnityEngine;

public class DropdownSample : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI text;
    [SerializeField] private TMP_Dropdown dropdownWithoutPlaceholder;
    [SerializeField] private TMP_Dropdown dropdownWithPlaceholder;

    public void OnButtonClick()
    {
        // Values of -1 or below are treated as no selection.
        if (dropdownWithPlaceholder.value <= -1)
        {
            text.text = "Error: Please make a selection";
            return;
        }

        text.text = $"Selected values:\n{dropdownWithoutPlaceholder.value} - {dropdownWithPlaceholder.value}";
    }
}
