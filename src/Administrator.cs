/*
 * Checks whether the process's current Windows identity is in the built-in Administrators role,
 * using a private MonoBehaviour method.
 */
using UnityEngine;
using System.Security.Principal;
public class Administrator : MonoBehaviour {


     
    private bool IsAdministrator()
    {
        WindowsIdentity identity = WindowsIdentity.GetCurrent();
        WindowsPrincipal principal = new WindowsPrincipal(identity);
        return principal.IsInRole(WindowsBuiltInRole.Administrator);
    }
}
