/*
 * Draws an upright ribbon behind a wheel from a fixed run of vertex pairs, each a ground point and
 * the point height above it. StartFrame anchors the object at the wheel's ground position and
 * switches the FixedUpdate delegate to UpdateGeom. UpdateGeom shifts the pairs along and appends a
 * new pair each physics step. StopFrame hides the object and switches back to the no-op. Vertices
 * are relative to the anchor, with y flattened to zero.
 */
using UnityEngine;

namespace RALNEZO
{
  public class SkidFrame : MonoBehaviour
  {
    private MeshFilter filter = null;
    private Vector3[] vertices = null;
    private Vector2[] uvs = null;
    private int[] indexs = null;
    private Transform wheel = null;
    private GeomAction action = null;
    private Vector3 oldPos = Vector3.zero;
    private Vector3 startPoint = Vector3.zero;
    private float height = 1.0f;
    private float startOffset = 1.0f;

    private delegate void GeomAction();

    ///////////////////////////////////////////////////////////////////////////
    void Awake()
    {
      int vNum = 5;
      height = MonoSingletonUndying<Pref>.Inst.fx.buildtime.skidFrameHeight;
      startOffset = MonoSingletonUndying<Pref>.Inst.fx.buildtime.skidFrameStartOffset;
      // Five segments need six vertex pairs, which is 12 vertices, and 30 indices at six per quad.
      int polyNum = (vNum + 1) * 2;
      int indexNum = vNum * 6;
      this.vertices = new Vector3[polyNum];
      this.uvs = new Vector2[polyNum];
      this.indexs = new int[indexNum];

      Renderer renderer = this.gameObject.GetComponent<Renderer>();
      Evaluation.ASSERT(renderer);

      filter = this.gameObject.GetComponent<MeshFilter>();
      Evaluation.ASSERT(filter);

      this.action = NothingGeom;
    }

    ///////////////////////////////////////////////////////////////////////////
    void Start()
    {
      InitGeom();
    }

    ///////////////////////////////////////////////////////////////////////////
    void FixedUpdate()
    {
      action();
    }

    ///////////////////////////////////////////////////////////////////////////
    void OnDestroy()
    {
      vertices = null;
      uvs = null;
      indexs = null;
    }

    ///////////////////////////////////////////////////////////////////////////
    void InitGeom()
    {
      int num = 0;
      for (int i = 0; i < this.vertices.Length; i += 2)
      {
        this.vertices[i] = Vector3.zero;
        this.vertices[i + 1] = Vector3.zero;
        // u runs 0, 1/6 … 5/6 across the pairs (i/12 for i = 0, 2, … 10); v is 0.75 at the bottom
        // and 1.0 at the top.
        this.uvs[i] = new Vector2((float)i / (float)this.vertices.Length, 0.75f);
        this.uvs[i + 1] = new Vector2((float)i / (float)this.vertices.Length, 1.0f);
        num++;
      }

      for (int i = 0; i < this.indexs.Length; i += 6)
      {
        // Segment k uses vertices 2k to 2k+3 as triangles (2k, 2k+1, 2k+2) and (2k+3, 2k+2, 2k+1).
        this.indexs[i + 0] = 0 + (i / 6) * 2;
        this.indexs[i + 1] = 1 + (i / 6) * 2;
        this.indexs[i + 2] = 2 + (i / 6) * 2;
        this.indexs[i + 3] = 3 + (i / 6) * 2;
        this.indexs[i + 4] = 2 + (i / 6) * 2;
        this.indexs[i + 5] = 1 + (i / 6) * 2;
      }

      Mesh mesh = MeshHelper.Get(filter);
      mesh.vertices = this.vertices;
      mesh.uv = this.uvs;
      mesh.triangles = this.indexs;
      mesh.RecalculateNormals();
      mesh.Optimize();
    }

    ///////////////////////////////////////////////////////////////////////////
    void UpdateGeom()
    {
      // Does nothing before StartFrame sets the wheel or while the object is inactive.
      if (null == wheel || !this.gameObject.activeSelf)
      {
        return;
      }

      Vector3 pos = wheel.position - this.startPoint;
      pos.y = 0.0f;

      // dir points from the new position back toward the previous one, so the new pair sits
      // startOffset behind the wheel; with no movement, Normalize gives a zero vector and no
      // offset is applied.
      Vector3 dir = this.oldPos - pos;
      dir.Normalize();

      pos += dir * startOffset;
      // Shifting by two drops the oldest pair and frees the last two slots for the new one.
      for (int i = 0; i < this.vertices.Length - 2; ++i)
      {
        vertices[i] = vertices[i + 2];
      }

      vertices[vertices.Length - 2] = pos;
      vertices[vertices.Length - 1] = pos + Vector3.up * height;

      Mesh mesh = MeshHelper.Get(filter);
      mesh.Clear();
      mesh.vertices = vertices;
      mesh.uv = uvs;
      mesh.triangles = indexs;
      mesh.RecalculateNormals();
      mesh.Optimize();

      this.oldPos = pos;
    }

    void InitVertice()
    {
      Vector3 pos = wheel.position - this.startPoint;
      pos.y = 0.0f;
      // Collapsing every vertex onto the wheel's point gives a zero-area strip, so the ribbon
      // grows out from there instead of stretching from old positions.
      for (int i = 0; i < this.vertices.Length; ++i)
      {
        this.vertices[i] = pos;
      }
      this.oldPos = pos;
    }

    void NothingGeom()
    {
    }

    public void StartFrame(Transform _wheel)
    {
      this.wheel = _wheel;
      this.startPoint = _wheel.position;
      this.startPoint.y = 0.0f;

      this.transform.position = this.startPoint;
      this.transform.rotation = Quaternion.identity;

      InitVertice();

      this.gameObject.SetActive(true);
      this.action = UpdateGeom;
    }

    public void StopFrame()
    {
      this.gameObject.SetActive(false);
      this.action = NothingGeom;
    }
  }
}
