/*
 * Builds a flat trail under a wheel as a strip of rectCount quads whose vertex pairs shift by one
 * row each time the wheel moves far enough. Awake sizes the arrays from preferences, and Open adds
 * the MeshFilter and names the mesh after the target. Play anchors the object at the wheel's
 * ground point, and FixedUpdate then extends the strip until Stop clears the wheel.
 */
using UnityEngine;

namespace RALNEZO
{
  public class SkidMark : Effect
  {
    private Vector3[] vertices = null;
    private Vector2[] uvs = null;
    private int[] indexs = null;
    private Mesh mesh = null;
    private Transform wheel = null;
    private int rectCount = 0;
    private float rectWidth = 0.0f;
    private Vector3 oldPos = Vector3.zero;

    private Vector3 startingPos = Vector3.zero;

    ///////////////////////////////////////////////////////////////////////////
    protected override void Awake()
    {
      rectCount = MonoSingletonUndying<Pref>.Inst.fx.buildtime.skidRectCount;
      rectWidth = MonoSingletonUndying<Pref>.Inst.fx.buildtime.skidWidth;

      Evaluation.ASSERT((bool)this.renderer);

      InitGeom();

      input.Init();

      SetVisible(true);
    }

    protected override void OnEnable()
    {
    }

    protected override void OnDisable()
    {
    }

    protected override void OnDestroy()
    {
      base.OnDestroy();
      vertices = null;
      indexs = null;

      mesh = null;
      wheel = null;
    }

    protected override void FixedUpdate()
    {
      DrawSkid();
    }

    void InitGeom()
    {
      // Each row is one vertex pair; for example, rectCount 10 gives 22 vertices and 60 indices.
      vertices = new Vector3[(rectCount + 1) * 2];
      uvs = new Vector2[(rectCount + 1) * 2];
      indexs = new int[rectCount * 6];

      int step = 0;
      for (int i = 0; i < (rectCount + 1) * 2; i += 2)
      {
        vertices[i] = Vector3.forward;
        vertices[i + 1] = Vector3.forward;

        // u is 1 on the right edge and 0 on the left; v grows by one per row, from 0 at the oldest
        // row to rectCount at the newest.
        uvs[i] = new Vector2(1, step);
        uvs[i + 1] = new Vector2(0, step);

        step += 1;
      }

      for (int i = 0; i < rectCount * 6; i += 6)
      {
        // Quad k uses vertices 2k to 2k+3 as triangles (2k, 2k+1, 2k+2) and (2k+3, 2k+2, 2k+1).
        indexs[i + 0] = 0 + (i / 6) * 2;
        indexs[i + 1] = 1 + (i / 6) * 2;
        indexs[i + 2] = 2 + (i / 6) * 2;
        indexs[i + 3] = 3 + (i / 6) * 2;
        indexs[i + 4] = 2 + (i / 6) * 2;
        indexs[i + 5] = 1 + (i / 6) * 2;
      }
    }

    void DrawSkid()
    {
      if (!this.renderer.enabled)
      {
        return;
      }

      // Open must have supplied the mesh and Play the wheel before anything is drawn.
      if (null == wheel || null == mesh)
      {
        return;
      }

      Vector3 pos = wheel.position;
      pos.y = 0.0f;

      Vector3 forward = pos - this.oldPos;
      // Skips steps shorter than about 0.032 units (0.001 squared), which also keeps LookRotation
      // from getting a zero direction.
      if (forward.sqrMagnitude < 0.001f)
      {
        return;
      }
      forward.Normalize();

      mesh.Clear();

      Quaternion rot = Quaternion.LookRotation(forward);

      for (int i = 0; i < vertices.Length - 2; ++i)
      {
        vertices[i] = vertices[i + 2];
      }

      var startOffset = MonoSingletonUndying<Pref>.Inst.fx.buildtime.skidFrameStartOffset;
      // Each new row sits startOffset behind the wheel, relative to startingPos because the object
      // was moved there. Its two vertices lie rectWidth to either side, so the strip is 2 ×
      // rectWidth wide.
      Vector3 newV1 = (pos - forward * startOffset - startingPos) + rot * Vector3.right * rectWidth;
      Vector3 newV2 = (pos - forward * startOffset - startingPos) + rot * Vector3.left * rectWidth;
      vertices[vertices.Length - 2] = newV1;
      vertices[vertices.Length - 1] = newV2;

      mesh.vertices = vertices;
      mesh.uv = uvs;
      mesh.triangles = indexs;
      mesh.RecalculateNormals();
      mesh.Optimize();

      this.oldPos = pos;
    }

    void InitVetices(Vector3 pos)
    {
      for (int i = 0; i < vertices.Length; ++i)
      {
        vertices[i] = pos;
      }
    }

    public void SetVisible(bool visible)
    {
      renderer.enabled = visible;
    }

    public override void Open(EffectInput newInput)
    {
      this.input = newInput;
      this.targetNode.Target = this.input.owner.Target;

      Transform target = targetNode.Target as Transform;
      
      mesh = MeshHelper.Get(gameObject.AddComponent<MeshFilter>());
      Evaluation.ASSERT((bool)mesh);
      mesh.name = "SkidMark_" + target.name;
      this.gameObject.name = mesh.name;
    }

    public override void Play()
    {
      wheel = targetNode.Target as Transform;
      startingPos = wheel.position;
      startingPos.y = 0.0f;
      transform.position = startingPos;

      // Collapsing the strip to the local origin, the wheel's start point, keeps it from
      // stretching out of an earlier trail.
      InitVetices(Vector3.zero);

      SetVisible(true);
    }

    public override void Stop()
    {
      wheel = null;
      // With the wheel cleared, DrawSkid returns early, so the mark stays drawn but stops growing;
      // a method named Pause is invoked by name one second later.
      Invoke("Pause", 1.0f);
    }

    public override bool IsPlaying()
    {
      return this.renderer.enabled;
    }

    public override void SetPitch(float pitch)
    {
      Dev.Log.Normal("[DC] SkidMark(SetPitch()) - This method is not used.");
    }

    public override void SetVolume(float vol)
    {
      Dev.Log.Normal("[DC] SetVolume(SetVolume()) - This method is not used.");
    }
  }
}
