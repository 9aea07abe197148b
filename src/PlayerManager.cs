/*
 * Declares a private Role field and an empty Update method.
 */
using UnityEngine;

public class PlayerManager : MonoBehaviour
{
    private Role m_Role;
    public void Update()
    {
    }
}
