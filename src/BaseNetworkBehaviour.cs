/*
 * Empty class with just a parameterless constructor and no state or behaviour.
 */
using UniRx;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

public class BaseNetworkBehaviour
{

    public BaseNetworkBehaviour()
    {

    }
}
