/*
 * ShaderHolder exposes its most recently awakened instance statically; Tester is empty.
 */
using UnityEngine;

public class ShaderHolder : MonoBehaviour
{

    public static ShaderHolder Inst;

    public Shader opened;
    public Shader closed;

    void Awake()
    {
        Inst = this;
    }
}
public class Tester : MonoBehaviour
{
}
