/*
 * Draws smoke behind a wheel as rectCount separate upright quads of random size, kept in a rolling
 * list so the oldest quad is dropped each time a new one is added. Awake builds seed quads and the
 * index buffer and hides the renderer. Open adds the MeshFilter, Play binds the wheel and shows
 * it, and FixedUpdate rebuilds the mesh while the wheel moves. Stop clears the wheel and hides the
 * renderer, so IsPlaying, which reads the renderer, turns false at once.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RALNEZO
{
  public class WheelSmoke : Effect
  {
    private struct Quad
    {
      public Vector3[] v;
      public Vector2[] uv;

      public Quad(Vector3 pos, Vector3 forward, float offsetDist, Vector2 range)
      {
        // One size per quad is drawn from [range.x, range.y]; the quad is 2 × size long along its
        // forward axis and 2 × size tall, so size 0.5 gives a 1 × 1 quad.
        float size = UnityEngine.Random.Range(range.x, range.y);

        v = new Vector3[]
        {
          Vector3.forward * size,
          Vector3.back * size,
          new Vector3(0.0f, 2.0f, 1.0f) * size,
          new Vector3(0.0f, 2.0f, -1.0f) * size,
        };

        uv = new Vector2[]
        {
          new Vector2(0, 0),
          new Vector2(1, 0),
          new Vector2(0, 1),
          new Vector2(1, 1),
        };

        // Rotating by the travel direction lines the quad up with the path, standing on the ground
        // plane, and the subtraction moves it offsetDist behind pos.
        Quaternion zRot = Quaternion.LookRotation(forward, Vector3.up);
        pos -= forward * offsetDist;
        for (int i = 0; i < v.Length; ++i)
        {
          v[i] = pos + zRot * v[i];
        }
      }
    };

    private List<Quad> quadList = null;
    private Vector3[] vertices = null;
    private Vector2[] uvs = null;
    private int[] indexs = null;
    private Mesh mesh = null;
    private Transform wheel = null;
    private int rectCount = 0;
    private Vector3 oldPos = Vector3.zero;

    protected override void Awake()
    {
      rectCount = MonoSingletonUndying<Pref>.Inst.fx.buildtime.smokeRectCount;
      
      Evaluation.ASSERT((bool)this.renderer);
      InitMeshGeom();

      input.Init();

      SetVisible(false);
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
      uvs = null;
      indexs = null;
      wheel = null;
    }

    protected override void FixedUpdate()
    {
      DrawSmoke();
    }

    void InitMeshGeom()
    {
      // Each quad has its own four vertices and six indices, with no vertices shared between
      // quads.
      vertices = new Vector3[rectCount * 4];
      uvs = new Vector2[rectCount * 4];
      indexs = new int[rectCount * 6];

      quadList = new List<Quad>();

      float startOffset = MonoSingletonUndying<Pref>.Inst.fx.smokeStartOffset;
      Vector2 range = MonoSingletonUndying<Pref>.Inst.fx.smokeRange;

      int indexNo = 0;
      for (int i = 0; i < rectCount; ++i)
      {
        // Seed quads all sit at the origin facing +Z, so they overlap until moving the wheel
        // replaces them.
        Quad quad = new Quad(Vector3.zero, Vector3.forward, startOffset, range);

        int step4 = i * 4;
        for (int j = 0; j < 4; ++j)
        {
          // step4 advances with j, so the four corners land in slots i*4 to i*4+3.
          vertices[step4 + 0] = quad.v[j];
          uvs[step4 + 0] = quad.uv[j];
          step4 += 1;
        }


        int polyNo = i * 4;

        // Two triangles per quad, (0, 1, 2) and (2, 1, 3), counted from its first vertex.
        indexs[indexNo++] = polyNo + 0;
        indexs[indexNo++] = polyNo + 1;
        indexs[indexNo++] = polyNo + 2;

        indexs[indexNo++] = polyNo + 2;
        indexs[indexNo++] = polyNo + 1;
        indexs[indexNo++] = polyNo + 3;

        quadList.Add(quad);
      }
    }

    void DrawSmoke()
    {
      if (!this.renderer.enabled)
      {
        return;
      }

      if (null == wheel)
      {
        return;
      }

      if (null == mesh)
      {
        return;
      }

      Vector3 pos = wheel.position;
      pos.y = 0.0f;

      Vector3 forward = pos - this.oldPos;
      // Movement under about 0.1 units (0.01 squared) skips the update, so a still wheel leaves
      // the smoke unchanged.
      if (forward.sqrMagnitude < 0.01f)
      {
        return;
      }
      forward.Normalize();

      mesh.Clear();

      // SortRect frees the last four vertex slots for the new quad; the UVs need no update because
      // every quad uses the same corners.
      SortRect();

      float startOffset = MonoSingletonUndying<Pref>.Inst.fx.smokeStartOffset;
      Vector2 range = MonoSingletonUndying<Pref>.Inst.fx.smokeRange;
      Quad newQuad = new Quad(pos, forward, startOffset, range);

      vertices[vertices.Length - 4] = newQuad.v[0];
      vertices[vertices.Length - 3] = newQuad.v[1];
      vertices[vertices.Length - 2] = newQuad.v[2];
      vertices[vertices.Length - 1] = newQuad.v[3];

      quadList.Add(newQuad);

      mesh.vertices = vertices;
      mesh.uv = uvs;
      mesh.triangles = indexs;
      mesh.RecalculateNormals();
      mesh.Optimize();

      this.oldPos = pos;
    }

    void SortRect()
    {
      // With rectCount 3, quads [A, B, C] become [B, C, C], the trailing duplicate is removed to
      // give [B, C], and DrawSmoke then appends D. The vertex slots follow the same shift.
      // quadList must hold exactly rectCount entries on entry.
      for (int i = 0; i < rectCount - 1; ++i)
      {
        quadList[i] = quadList[i + 1];

        int polyNo = i * 4;

        vertices[polyNo + 0] = quadList[i].v[0];
        vertices[polyNo + 1] = quadList[i].v[1];
        vertices[polyNo + 2] = quadList[i].v[2];
        vertices[polyNo + 3] = quadList[i].v[3];
      }

      quadList.RemoveAt(rectCount - 1);
    }

    public void SetVisible(bool isVisible)
    {
      renderer.enabled = isVisible;
    }

    public override void Open(EffectInput newInput)
    {
      this.input = newInput;
      this.targetNode.Target = this.input.owner.Target;

      mesh = MeshHelper.Get(gameObject.AddComponent<MeshFilter>());
      Evaluation.ASSERT((bool)mesh);
      
      Transform target = targetNode.Target as Transform;
      mesh.name = "WheelSmoke_" + target.name;
      this.gameObject.name = mesh.name;
    }

    public override void Play()
    {
      wheel = targetNode.Target as Transform;
      SetVisible(true);
    }

    public override void Stop()
    {
      wheel = null;
      SetVisible(false);
    }

    public override bool IsPlaying()
    {
      return this.renderer.enabled;
    }

    public override void SetPitch(float pitch)
    {
      Dev.Log.Normal("[DC] SheelSmoke(SetPitch()) - This method is not used.");
    }

    public override void SetVolume(float vol)
    {
      Dev.Log.Normal("[DC] SheelSmoke(SetVolume()) - This method is not used.");
    }
  }
}
