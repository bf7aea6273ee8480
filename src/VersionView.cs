/*
 * Shows the prefix, a literal "V" and the version name from VersionMgr; for example, prefix "Ver "
 * and version "1.2" give "Ver V1.2".
 */
using UnityEngine.UI;
using UnityEngine;

public class VersionView : MonoBehaviour
{
    public Text txtVersion;
    public string prefix;

    void Start()
    {
        if (txtVersion != null)
        {
            txtVersion.text = string.Format("{0}V{1}",prefix,VersionMgr.Instance.getVersionName());
        }
    }
}
