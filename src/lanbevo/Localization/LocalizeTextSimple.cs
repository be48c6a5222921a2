/*
 * Shows a localized string in a UI Text. On every enable, SetText looks up m_Id_Text through
 * LocalizationSystem. Reset, which the editor runs when the component is added or reset, finds the
 * Text on this object or, for a Selectable, on a child named Text or else Label, and shows the raw
 * id. The Refresh menu item also shows the raw id.
 */
using UnityEngine;
using UnityEngine.UI;

namespace lanbevo.Localization
{
    public class LocalizeTextSimple : MonoBehaviour
    {
        [SerializeField]
        private Text m_Text;
        [SerializeField]
        private string m_Id_Text = "no text";

        void Start()
        {

        }

        private void OnEnable()
        {
            SetText();
        }

        public void SetText()
        {
            // Logs an error instead of throwing when no Text is assigned.
            if(m_Text != null)
            m_Text.text = LocalizationSystem.GetLocalizedText(m_Id_Text);
            else
            {
                Debug.LogError("Text component not setuped!");
            }
        }

        private void Reset()
        {
           Text text = GetComponent<Text>();
            if (text == null)
            {
                // Buttons and toggles keep their text on a child, tried as Text first and then as
                // Label.
                if(GetComponent<Selectable>() != null)
                {
                    var l = transform.Find("Text");
                    if (l != null)
                    {
                        m_Text = l.GetComponent<Text>();
                        m_Text.text = m_Id_Text;
                    }
                    else
                    {
                        l = transform.Find("Label");
                        if (l != null)
                        {
                            m_Text = l.GetComponent<Text>();
                            m_Text.text = m_Id_Text;
                        }
                        else
                        {
                            Debug.LogError("Text component not found!");
                        }
                    }
                }
                else
                {
                    Debug.LogError("Text component not found!");
                }
            }
            else
            {
                m_Text = text;
            }
            if (m_Text != null)
            {
                m_Text.text = m_Id_Text;
            }
            
        }

        [ContextMenu("Refresh")]
        private void Refresh()
        {
            if (m_Text != null)
            {
                m_Text.text = m_Id_Text;
            }
            else
            {
                Debug.LogError("Text component not found!");
            }
        }
    }

}
