/*
 * Draws a shop vehicle's speed, accel, crash and boost stats as colored line segments across four
 * grade bands, and hides or shows itself as lobby panels open and close. Awake clones 16 line
 * meshes and 16 end marks, one per stat and band, plus one grade marker per stat under the graph
 * sprite. OnGraph walks every stat and band, and MeshInit builds each segment: SetColor picks its
 * color and heights, and D_Mark places the grade marker for the vehicle's current shop level. The
 * list sizes and the 16-slot mesh array must equal lineType.Max times four.
 */
namespace RALNEZO
{
    using System.Collections.Generic;
    using UnityEngine;

    public class ShopVehicleGraph : MonoBehaviour, EventManager.IHandler
    {
        /// <summary>
        /// Stat order. The integer value indexes gradeList, and times four gives the first slot of
        /// that stat in lineList, markList and mesh.
        /// </summary>
        private enum lineType
        {
            speed = 0,
            accel,
            crash,
            boost,

            Max,
        }

        public MeshFilter lineMesh;
        public UITexture mark;
        public UITexture grade;
        public UISprite graph;

        private Mesh[] mesh;
        private List<GameObject> lineList;
        private List<GameObject> markList;
        private List<GameObject> gradeList;

        /// <summary>
        /// Stat value that maps to the top edge of the graph; a stat of 0 maps to the bottom edge.
        /// </summary>
        private float maxStat = 400f;
        /// <summary>
        /// Thickness in local units of each drawn line band; half of it lifts the marks placed by
        /// D_Mark.
        /// </summary>
        private float lineY = 2f;

        private void Awake()
        {
            // 이벤트 수신자에 등록
            FullScreenEvent.Register(this);
            MailButtonEvent.Register(this);
            LobbyButtonEvent.Register(this);
            ChattingButtonEvent.Register(this);
            OptionButtonEvent.Register(this);

            // 컴포넌트 검사
            Evaluation.ASSERT(graph);
            Evaluation.ASSERT(lineMesh);
            Evaluation.ASSERT(mark);
            Evaluation.ASSERT(grade);

            markList = new List<GameObject>();
            lineList = new List<GameObject>();
            gradeList = new List<GameObject>();

            mesh = new Mesh[16];

            // One line and one end mark per stat and band: 4 stats times 4 bands gives the 16
            // slots that MeshInit indexes by count.
            for (int i = 0; i < 16; ++i)
            {
                lineList.Add(NGUITools.AddChild(graph.gameObject, lineMesh.gameObject));
                markList.Add(NGUITools.AddChild(graph.gameObject, mark.gameObject));
            }

            // Only one grade marker exists per stat; MeshInit moves it to the band that matches
            // the shop level.
            for (int i = 0; i < (int)lineType.Max; ++i)
            {
                gradeList.Add(NGUITools.AddChild(graph.gameObject, grade.gameObject));
            }
        }

        void OnDestroy()
        {
            // 이벤트 수신자에 등룍해지
            FullScreenEvent.Unregister(this);
            MailButtonEvent.Unregister(this);
            LobbyButtonEvent.Unregister(this);
            ChattingButtonEvent.Unregister(this);
            OptionButtonEvent.Unregister(this);

            if (mesh != null)
            {
                for (int i = 0; i < mesh.Length; ++i)
                {
                    mesh[i] = null;
                }
            }

            if (null != markList)
            {
                markList.Clear();
                markList = null;
            }

            if (null != lineList)
            {
                lineList.Clear();
                lineList = null;
            }

            if (null != gradeList)
            {
                gradeList.Clear();
                gradeList = null;
            }

            if (null != mark)
            {
                mark = null;
            }

            if (null != graph)
            {
                graph = null;
            }

            if (null != lineMesh)
            {
                lineMesh = null;
            }

            if (null != grade)
            {
                grade = null;
            }
        }

        /// <summary>
        /// Hides the graph while the car panel or the option, message or chatting panel is open,
        /// and shows it again on each matching close action. Other actions leave it as it is.
        /// </summary>
        public void OnEvent(IEvent iEvent)
        {
            if (iEvent is FullScreenEvent)
            {
                FullScreenEvent e = iEvent as FullScreenEvent;

                if (e.action == Define.FullScreenAction.CarPanelClose)
                {
                    graph.gameObject.SetActive(true);
                }
                else if (e.action == Define.FullScreenAction.CarPanelOpen)
                {
                    graph.gameObject.SetActive(false);
                }
            }
            else if (iEvent is LobbyButtonEvent)
            {
                LobbyButtonEvent e = iEvent as LobbyButtonEvent;

                if (e.action == Define.LobbyAction.OptionOpen ||
                    e.action == Define.LobbyAction.MessageOpen ||
                    e.action == Define.LobbyAction.ChattingOpen)
                {
                    graph.gameObject.SetActive(false);
                }
            }
            else if (iEvent is MailButtonEvent)
            {
                MailButtonEvent e = iEvent as MailButtonEvent;

                if (e.action == Define.MessageAction.ClosePanel)
                {
                    graph.gameObject.SetActive(true);
                }
            }
            else if (iEvent is ChattingButtonEvent)
            {
                ChattingButtonEvent e = iEvent as ChattingButtonEvent;

                if (e.action == Define.ChattingAction.ClosePanel)
                {
                    graph.gameObject.SetActive(true);
                }
            }
            else if (iEvent is OptionButtonEvent)
            {
                OptionButtonEvent e = iEvent as OptionButtonEvent;

                if (e.action == Define.OptionAction.ClosePanel)
                {
                    graph.gameObject.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Fills every segment stat by stat and band by band, so arrayCount equals type * 4 +
        /// grade; for example, accel (1) in band 2 is slot 6. Band order matters because D_Mark
        /// rewrites the end mark of the band before.
        /// </summary>
        public void OnGraph(RALNEZO.Content.Flyweight.Vehicle vehicleFly)
        {
            int arrayCount = 0;

            for (int i = 0; i < (int)lineType.Max; ++i)
            {
                for (int j = 0; j < 4; j++)
                {
                    MeshInit(i, j, vehicleFly, arrayCount);
                    arrayCount++;
                }
            }
        }

        private void MeshInit(int type, int grade, RALNEZO.Content.Flyweight.Vehicle vehicleFly, int count)
        {
            // Each band covers 20 shop levels, with stats including skills: band 0 runs from level
            // 1 to 21, and band 3 from 61 to 81.
            Status statusStart = vehicleFly.GetStatWithSkill(1 + grade * 20);
            Status statusEnd = vehicleFly.GetStatWithSkill(21 + grade * 20);

            float limitX = graph.localSize.x * 0.5f;
            float z = -0.5f;

            float statStartY = 0f;
            float statEndY = 0f;

            switch (type)
            {
                case (int)lineType.speed:
                    SetColor(ref statStartY, ref statEndY, type, count, statusStart.speedAbstract, statusEnd.speedAbstract, Color.magenta);
                    break;
                case (int)lineType.accel:
                    SetColor(ref statStartY, ref statEndY, type, count, statusStart.accelAbstract, statusEnd.accelAbstract, Color.green);
                    break;
                case (int)lineType.crash:
                    SetColor(ref statStartY, ref statEndY, type, count, statusStart.crashAbstract, statusEnd.crashAbstract, Color.yellow);
                    break;
                case (int)lineType.boost:
                    SetColor(ref statStartY, ref statEndY, type, count, statusStart.boostAbstract, statusEnd.boostAbstract, Color.cyan);
                    break;
                default:
                    break;
            }

            // Each band is a quarter of the width, since limitX is half of it. With a width of
            // 400, limitX is 200 and band 1 runs from x -100 (vecGrade) to 0 (vecMark).
            Vector3 vecGrade = new Vector3(-limitX + limitX * 0.5f * grade, statStartY, z);
            Vector3 vecMark = new Vector3(-(limitX * 0.5f) + limitX * 0.5f * grade, statEndY, z);

            // The end mark sits at the band's right end, at the end-level stat; D_Mark may move it
            // later.
            markList[count].transform.localPosition = vecMark;

            // Picks the band that holds the current shop level. Level 45 gives 45 / 20 = 2, so the
            // grade marker goes to the start of band 2. Levels 80 to 99 give 4, which puts it at
            // the end of band 3.
            int type4 = vehicleFly.ShopLevel / 20;

            // count % 4 is this segment's band, so each case handles one band, and only the band
            // equal to type4 moves the grade marker.
            switch (count % 4)
            {
                case 0:
                    if (type4 == 0)
                    {
                        gradeList[type].transform.localPosition = vecGrade;
                    }
                    break;

                case 1:
                    if (type4 == 1)
                    {
                        // For bands 1 to 3, D_Mark also takes the previous band's end mark (count
                        // - 1), already placed by the earlier iteration, and moves it to the left
                        // edge.
                        D_Mark(type, count - 1, vehicleFly, z, vecGrade);
                    }
                    break;

                case 2:
                    if (type4 == 2)
                    {
                        D_Mark(type, count - 1, vehicleFly, z, vecGrade);
                    }
                    break;

                case 3:
                    if (type4 == 3)
                    {
                        D_Mark(type, count - 1, vehicleFly, z, vecGrade);
                    }
                    if (type4 == 4)
                    {
                        D_Mark(type, count, vehicleFly, z, vecMark);
                    }
                    break;
            }

            markList[count].SetActive(true);
            lineList[count].SetActive(true);
            gradeList[type].SetActive(true);

            // A thin quad from the band's start to its end, raised by lineY; triangles 0-1-2 and
            // 0-2-3 cover it.
            Vector3[] v3 = {
				            vecGrade,
				            new Vector3(vecGrade.x, statStartY + lineY, z),
				            new Vector3(vecMark.x, statEndY + lineY, z),
				            vecMark
                            };

            mesh[count] = MeshHelper.Get(lineList[count].GetComponent<MeshFilter>());
            mesh[count].Clear();
            mesh[count].vertices = v3;
            mesh[count].uv = new Vector2[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(1, 1), new Vector2(0, 1) };
            mesh[count].triangles = new int[] { 0, 1, 2, 0, 2, 3 };
            mesh[count].RecalculateNormals();

        }

        /// <summary>
        /// Puts the stat's grade marker at the given point and moves markList[count] to the left
        /// edge, at the height of the level-1 stat lifted by half a line. With a height of 200 and
        /// a stat of 100, y is 100 / 400 * 200 - 100 + 1 = -49.
        /// </summary>
        private void D_Mark(int type, int count, RALNEZO.Content.Flyweight.Vehicle vehicleFly, float z, Vector3 vecMark)
        {
            float limitX = graph.localSize.x * 0.5f;

            float sizeY = graph.localSize.y;
            float posY = -sizeY * 0.5f + lineY * 0.5f;

            Status status = vehicleFly.GetStatWithSkill(1);

            gradeList[type].transform.localPosition = vecMark;

            switch (type)
            {
                case (int)lineType.speed:
                    markList[count].transform.localPosition = new Vector3(-limitX, status.speedAbstract / maxStat * sizeY + posY, z);
                    break;

                case (int)lineType.accel:
                    markList[count].transform.localPosition = new Vector3(-limitX, status.accelAbstract / maxStat * sizeY + posY, z);
                    break;

                case (int)lineType.crash:
                    markList[count].transform.localPosition = new Vector3(-limitX, status.crashAbstract / maxStat * sizeY + posY, z);
                    break;

                case (int)lineType.boost:
                    markList[count].transform.localPosition = new Vector3(-limitX, status.boostAbstract / maxStat * sizeY + posY, z);
                    break;

                default:
                    break;
            }
        }

        private void SetColor(ref float statStart, ref float statEnd, int type, int count, float statusStart, float statusEnd, Color color)
        {
            // Renderer.material gives this line its own material instance, so each line can take
            // its own emission color.
            Material lineMat = lineList[count].gameObject.GetComponent<MeshRenderer>().material;

            UITexture markText = markList[count].GetComponent<UITexture>();
            UITexture gradeText = gradeList[type].GetComponent<UITexture>();

            // Marks and grade markers get a new material copy on every call, so coloring one does
            // not recolor the shared UITexture material. gradeList[type] is recolored once per
            // band, always with the same color.
            Material markMat = new Material(markText.material);
            Material gradeMat = new Material(gradeText.material);

            float sizeY = graph.localSize.y;

            // Maps a stat to local y with the graph centered: with a height of 200, a stat of 100
            // gives 100 / 400 * 200 - 100 = -50, and 400 gives the top edge at 100.
            statStart = statusStart / maxStat * sizeY + -sizeY * 0.5f;
            statEnd = statusEnd / maxStat * sizeY + -sizeY * 0.5f;

            lineMat.SetColor("_Emission", color);
            markMat.SetColor("_Color", color);
            gradeMat.SetColor("_Color", color);

            markText.material = markMat;
            gradeText.material = gradeMat;
        }
    }
}
