// Stand-in for the on-screen touch button (ETCButton): its events fire when the button is pressed and
// released.
using UnityEngine;
using UnityEngine.Events;

public class ETCButton : MonoBehaviour
{
    public UnityEvent onDown = new UnityEvent();
    public UnityEvent onUp = new UnityEvent();
}
