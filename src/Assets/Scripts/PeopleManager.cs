/*
 * Persistent singleton that switches which of four age-stage objects is visible. Each switch gives
 * every renderer a new Sprites/Default material: the current stage keeps the shader's default
 * tint, and the other three get Color.clear, which makes them fully transparent. Every 显示 method
 * first destroys the materials from the previous switch, then assigns the new ones. Start shows
 * 幼年, so the first visible stage is set once this object starts.
 */
using UnityEngine;

public class PeopleManager : MonoBehaviour
{
    public static PeopleManager share { get; private set; }
    /// <summary>
    /// The four stage objects must be assigned in the scene and have Renderers, since every switch
    /// reads all of them.
    /// </summary>
    public GameObject 幼年;
    public GameObject 青年;
    public GameObject 中年;
    public GameObject 老年;
    void Awake()
    {
        if (share == null)
        {
            share = this;
            // Only the first instance survives scene loads. A later copy destroys itself here, so
            // share always points to the first.
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {
        显示幼年();
    }

    /// <summary>
    /// Earlier switches assigned materials created in code, so .material returns those same
    /// instances and destroying them frees them. Without this step, each switch would leave four
    /// orphaned materials behind. Destroy is deferred to the end of the frame, so the reassignment
    /// that follows is unaffected.
    /// </summary>
    void 销毁旧材质()
    {
        Destroy(this.幼年.GetComponent<Renderer>().material);
        Destroy(this.青年.GetComponent<Renderer>().material);
        Destroy(this.中年.GetComponent<Renderer>().material);
        Destroy(this.老年.GetComponent<Renderer>().material);
    }

    public void 显示幼年()
    {
        销毁旧材质();
        // No colour is set here, so this stage keeps the shader's default tint and shows as drawn.
        Material targetMaterial1 = new Material(Shader.Find("Sprites/Default"));
        this.幼年.GetComponent<Renderer>().material = targetMaterial1;

        Material targetMaterial2 = new Material(Shader.Find("Sprites/Default"));
        // Color.clear has zero alpha, so under this material the sprite draws fully transparent
        // rather than being disabled.
        targetMaterial2.color = Color.clear;
        this.青年.GetComponent<Renderer>().material = targetMaterial2;

        Material targetMaterial3 = new Material(Shader.Find("Sprites/Default"));
        targetMaterial3.color = Color.clear;
        this.中年.GetComponent<Renderer>().material = targetMaterial3;

        Material targetMaterial4 = new Material(Shader.Find("Sprites/Default"));
        targetMaterial4.color = Color.clear;
        this.老年.GetComponent<Renderer>().material = targetMaterial4;
    }
    public void 显示青年()
    {
        // Same pattern as 显示幼年: destroy the old materials, then make 青年 the only stage without
        // Color.clear.
        销毁旧材质();
        Material targetMaterial1 = new Material(Shader.Find("Sprites/Default"));
        targetMaterial1.color = Color.clear;
        this.幼年.GetComponent<Renderer>().material = targetMaterial1;

        Material targetMaterial2 = new Material(Shader.Find("Sprites/Default"));
        this.青年.GetComponent<Renderer>().material = targetMaterial2;

        Material targetMaterial3 = new Material(Shader.Find("Sprites/Default"));
        targetMaterial3.color = Color.clear;
        this.中年.GetComponent<Renderer>().material = targetMaterial3;

        Material targetMaterial4 = new Material(Shader.Find("Sprites/Default"));
        targetMaterial4.color = Color.clear;
        this.老年.GetComponent<Renderer>().material = targetMaterial4;
    }
    public void 显示中年()
    {
        // Only 中年 keeps the default tint. The other three stages are cleared.
        销毁旧材质();
        Material targetMaterial1 = new Material(Shader.Find("Sprites/Default"));
        targetMaterial1.color = Color.clear;
        this.幼年.GetComponent<Renderer>().material = targetMaterial1;

        Material targetMaterial2 = new Material(Shader.Find("Sprites/Default"));
        targetMaterial2.color = Color.clear;
        this.青年.GetComponent<Renderer>().material = targetMaterial2;

        Material targetMaterial3 = new Material(Shader.Find("Sprites/Default"));
        this.中年.GetComponent<Renderer>().material = targetMaterial3;

        Material targetMaterial4 = new Material(Shader.Find("Sprites/Default"));
        targetMaterial4.color = Color.clear;
        this.老年.GetComponent<Renderer>().material = targetMaterial4;
    }
    public void 显示老年()
    {
        // Only 老年 is left visible.
        销毁旧材质();
        Material targetMaterial1 = new Material(Shader.Find("Sprites/Default"));
        targetMaterial1.color = Color.clear;
        this.幼年.GetComponent<Renderer>().material = targetMaterial1;

        Material targetMaterial2 = new Material(Shader.Find("Sprites/Default"));
        targetMaterial2.color = Color.clear;
        this.青年.GetComponent<Renderer>().material = targetMaterial2;

        Material targetMaterial3 = new Material(Shader.Find("Sprites/Default"));
        targetMaterial3.color = Color.clear;
        this.中年.GetComponent<Renderer>().material = targetMaterial3;

        Material targetMaterial4 = new Material(Shader.Find("Sprites/Default"));
        this.老年.GetComponent<Renderer>().material = targetMaterial4;
    }
}
