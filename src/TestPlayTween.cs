/*
 * Test harness for a TweenPosition: Awake binds the static delegate_Toggle to the tween's Play,
 * and OnGUI draws one button that zeroes the duration and plays forward.
 */
using UnityEngine;

public class TestPlayTween : MonoBehaviour 
{
    public delegate void Delegate_Toggle(bool kForward);
    public GameObject m_TweenTarget;
    public GameObject m_MainWindow;
    private UIPlayTween m_TweenScript;
    public TweenPosition m_TweenPos;
     
    public static Delegate_Toggle delegate_Toggle;
    public static Delegate_Toggle delegate_RecoveDuration;
    // Use this for initialization
	void Awake () 
    {
        delegate_Toggle = m_TweenPos.Play;
	}

    void Start()
    {
        
    }
	
    void OnGUI()
    {
        if (GUI.Button(new Rect(100, 100, 100, 60), "click me") && delegate_Toggle != null)
        {
            m_TweenPos.duration = 0.0f;
            delegate_Toggle(true);
        }

        if (GUI.Button(new Rect(100, 300, 100, 60), "Recover"))
        {
            // Restores the duration the first button zeroed, then shows the main window again.
            m_TweenPos.duration = 0.5f;
            m_MainWindow.SetActive(true);
        }
    }

    public void OnClick_Recover()
    {
    }
}
