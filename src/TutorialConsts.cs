using UnityEngine;

namespace RALNEZO
{
	/// <summary>
	/// The talk keys are listed in the order the tutorial runs, with the Button keys for each step
	/// placed after the dialogue they belong to.
	/// </summary>
	public class TutorialConsts : MonoBehaviour
	{
		public const string tutorial_huv = "tutorial_huv";
		public const string tutorial_drift = "tutorial_drift";
		
		public const string stage_tip_1 = "stage_tip_1";
		public const string stage_tip_2 = "stage_tip_2";
		public const string stage_tip_3 = "stage_tip_3";
		public const string stage_tip_4 = "stage_tip_4";
		public const string stage_tip_5 = "stage_tip_5";
		public const string stage_tip_6 = "stage_tip_6";

        /// <summary>
        /// Button01 and Button02 belong to this opening step, so the button numbers count up across
        /// the whole tutorial and do not restart at each dialogue.
        /// </summary>
        public const string Tutorial_start_talk = "Tutorial_start_talk"; // 체험하기 버튼 <<1.일반체험>> 어서와, 이게 내 차야. 여기 버튼을 눌러봐.
        public const string Button01 = "Button01";
        public const string Button02 = "Button02";

        public const string Tutorial_carselect_talk = "Tutorial_carselect_talk"; // 차량선택 버튼  <<1.일반체험>> 틴타입을 선택해 볼까?
        public const string Button03 = "Button03";

        /// <summary>
        /// This purchase step has no Button key of its own; the next Button key after Button03 is
        /// Button04, which goes with character selection.
        /// </summary>
        public const string Tutorial_carbuy_talk = "Tutorial_carbuy_talk"; // 구매 버튼  <<1.일반체험>> 차량을 구매를 해보자. 장착 버튼을 두번 클릭해준다. 차량 구매하기로 오신 이유가 갑자기 생긴 것 같은 느낌입니다.

        public const string Tutorial_characterselect_talk = "Tutorial_characterselect_talk"; // 캐릭터 선택 버튼  <<1.일반체험>> 이번에는 캐릭터 선택으로 가자.
        public const string Button04 = "Button04";

        public const string Tutorial_mikijinaselect_talk = "Tutorial_mikijinaselect_talk"; // 미키 진나 캐릭터 선택 버튼   <<1.일반체험>> 미키 진나를 선택해보자. 장착 버튼을 두번 클릭하자. 소원성취를 하고 싶은느낌의 포즈예요.
        public const string Button05 = "Button05";

        public const string Tutorial_characterbuy_talk = "Tutorial_characterbuy_talk"; // 캐릭터 구매 버튼  <<1.일반체험>> 이런 기적같은 일이.... 손발을 번쩍 번쩍이며, 행운의 포즈를 보여주네요!
        public const string Button06 = "Button06";

        public const string Tutorial_gamestartgo_talk = "Tutorial_gamestartgo_talk"; // 일반체험 시작하기 버튼  <<1.일반체험>> 오, 정말 멋찐데? 자, 이제 게임을 시작해보자 !
        public const string Button07 = "Button07";
        public const string Button08 = "Button08";
        /// <summary>
        /// Button09 and Button10 are tied to a staged explanation of the game tutorial, not to a
        /// dialogue line.
        /// </summary>
        public const string Button09 = "Button09"; // <기존 게임 튜토리얼 설명 연출>
        public const string Button10 = "Button10"; // <기존 게임 튜토리얼 설명 연출>

        public const string Tutorial_gameseting_talk = "Tutorial_gameseting_talk"; // 일반체험 설정 버튼  <<1.일반체험>> 캐릭터와 자동차를 장착했습니다. 시작하기 버튼을 눌러 게임을 시작해 줘.

        // T_0008 (7.4 캐릭터 조작 설명 대화 종료 후 실행) <<2.HUV체험>> HUV가 발생했어! 가속을 잘 유지해야 HUV 상태를 계속할 수 있어. 내가 가속페달을 계속 누르겠어. 자 이제 너의 차례야. 여기 조작 버튼을 봐. [신나게 질주!]
        public const string Tutorial_helper_talk = "Tutorial_helper_talk"; // <HUV 도우미 연출>
        public const string Button11 = "Button11"; // <HUV 마크만>
        public const string Button12 = "Button12"; // <HUV 마크만>
        public const string Button13 = "Button13"; // <HUV 소개동선>

        public const string Tutorial_gamestart_talk = "Tutorial_gamestart_talk"; // 게임시작 하기 버튼  <<1.일반체험>> 줄을 선 시민들 사이에 싸움이 일어났네? 차를 피하정면! 추가 시간은 튜토리얼 모드에만 있어.

        /// <summary>
        /// Button14 comes before Tutorial_playtutorial_talk, which breaks the usual pattern of the
        /// talk key coming first in each group.
        /// </summary>
        public const string Button14 = "Button14"; // <?> 튜토리얼 설명 연출>
        public const string Tutorial_playtutorial_talk = "Tutorial_playtutorial_talk"; // 점수확인 문구  <<1.일반체험>> 자 이제, 점수를 한번 확인해보자.

        public const string Button15 = "Button15"; // <?> 화면 붉어지는 연출>
        public const string Tutorial_huv_talk = "Tutorial_huv_talk"; // HUV 버튼 <<2.HUV체험>> HUV 시간이야, 이제 터보 모드의 효과를 보여줄게. 튜토리얼 기간에는 가급적 HUV 모드에서 연습하는 것을 추천해. 빠른 속도에도 적응해 볼 수 있고, HUV 사용 아이템도 얻을 수 있거든.

        public const string Tutorial_huvtime_talk = "Tutorial_huvtime_talk"; // HUV 남은시간 <<2.HUV체험>> 전체 게이지가 2/3 정도가 줄었네? 지금은 줄어든 게이지가 HUV에 쓰이고 있어. 계속 달리기 위해서는 게이지가 줄지 않도록 해야 해. 나머지 1/3도 얼른 써보자.[속도감] [게이지 사용!]

        public const string Tutorial_huvhelper_talk = "Tutorial_huvhelper_talk"; // 가속도우미 슈퍼차 <<2.HUV체험>> 글쎄, 속도가 높지 않으면 터보 효과가 사라질텐데? 글쎄, 게이지가 너무 쌓이지 않도록 해봐. [Speed! Speed! Speed!] “보스,이번 컷 되겠습니까?”[슈퍼차차차차] 아 이놈의 심장이 세기도 하지! 저게 가속 도우미의 역할이지.

        public const string Button16 = "Button16"; // <?> 게임 속도 슈퍼차 객체>
        public const string Button17 = "Button17"; // <?> 게임 슈퍼차 객체> 방해차량 출력>
        public const string Tutorial_drift_talk = "Tutorial_drift_talk"; // 드리프트 버튼  <<1.일반체험>> 줄을 선 시민들 사이에 싸움이 일어났네? 차를 피하며, 코너를 돌아가야해. 선회 시, 중앙 하단 버튼을 누르면 드리프트 해.

        public const string Tutorial_driftuse_talk = "Tutorial_driftuse_talk"; // 드리프트 사용 버튼  <<1.일반체험>> 조금만 버튼을 손가락으로 누르고 있어봐! 이제 그대로 드리프트 시작! 상하좌우 드래그로 차량이 가는 방향을 바꿔줘. 쏟아지는 장애물들을 빨리 돌면서 회피해야 해 ! 이럴 때 버튼을 떼면 끝나.

        public const string Button18 = "Button18"; // <?> 드리프트 게이지 슈퍼차 객체 연출 연결>
        public const string Button19 = "Button19"; // <?> 드리프트 카운트 게이지 슈퍼차 객체 연출 연결>
        public const string Button20 = "Button20"; // <?> 드리프트 슈퍼차 객체 연출 연결>
        public const string Button21 = "Button21"; // <?> 드리프트 슈퍼차 객체 연출 연결>

        /// <summary>
        /// Tutorial_driftend_talk has no Button key in its group; it closes the drift sequence that
        /// Button18 to Button21 belong to.
        /// </summary>
        public const string Tutorial_driftend_talk = "Tutorial_driftend_talk"; // 드리프트 종료

        public const string Tutorial_booster_talk = "Tutorial_booster_talk"; // 부스터 버튼  <1.일반체험>> 버튼을 눌러보자. 허들을 사고 없이 넘어갈 거야. 3층 부스터 개조 발판이 있는 방향에 나타나 주인님의 선택을 기다리고 있어. 어?? 부스터 발판에 다른 버튼도 있다니! 아이템 열려라 참깨~ 절묘해! 부스터로 허들을 넘는 과정이야. 그사이 유조차와 충돌을 해버렸네. 추가시간도 별로 없는데 이 기회에 여러번 시도하면서 감을 익혀보자. 참! 적이 상처입지 않게 주의해.
        /// <summary>
        /// Tutorial_boosterdanger_talk and Tutorial_boosteruse_talk have no line comments, but they
        /// sit inside the booster group with Button22 and Button23.
        /// </summary>
        public const string Tutorial_boosterdanger_talk = "Tutorial_boosterdanger_talk";
        public const string Tutorial_boosteruse_talk = "Tutorial_boosteruse_talk";

        public const string Button22 = "Button22"; // <?> 부스터 슈퍼차 객체 연출 연결>
        public const string Button23 = "Button23"; // <?> 부스터 슈퍼차 객체 연출 연결>

        public const string Tutorial_inplayend_talk = "Tutorial_inplayend_talk"; // 게임종료 <1.일반체험>> 10초동안 꼭 돌파해 !

        /// <summary>
        /// The extra space before the equals sign does not change the value; the string is still
        /// exactly "Button24".
        /// </summary>
        public const string Button24  = "Button24";

        // <<3.에리나의 메시지>> 우왓! 이게 언니가 본 세상이구나. 헛, 아직 튜토리얼 과정이었지! 10초 이상 달려서 폭풍 드라이빙 선수가 되면 언니를 만나게 해줄게. 드디어 언니를 만날 수 있는 사람을 보게 됐네!
        public const string Tutorial_erinamessage_talk = "Tutorial_erinamessage_talk";
	}
}
