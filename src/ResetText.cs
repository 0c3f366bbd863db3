/*
 * Blanks the attached UI Text when the object starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResetText : MonoBehaviour
{
    private void Start()
    {
        GetComponent<Text>().text = string.Empty;
    }

}
