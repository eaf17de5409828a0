/*
 * Unity component with empty constructor, Start and Update; no behaviour.
 */
using UnityEngine;
public class ExplodedConst : MonoBehaviour
{
    public ExplodedConst()
    {
    }
    void Start()
    {
    }
    void Update()
    {
    }
}
