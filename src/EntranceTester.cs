/*
 * Raises the inspector-assigned OnEnter event whenever any 2D collision begins with this object.
 */
using UnityEngine;
using UnityEngine.Events;

public class EntranceTester : MonoBehaviour
{
    #region Fields

    public UnityEvent OnEnter;

    #endregion

    #region Unity Functions

    private void OnCollisionEnter2D(Collision2D collision)
    {
        OnEnter.Invoke();
    }

    #endregion
}
