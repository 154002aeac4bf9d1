/*
 * Empty MonoBehaviour; its Start and Update hooks do nothing.
 */
using UnityEngine;

public class CompilationNames : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }
}
