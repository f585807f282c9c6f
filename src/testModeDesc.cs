/*
 * Listens for CommonEvent and, when the key is TEST_MODE_DESC, writes the event's value1 into the
 * UILabel on the same GameObject. Other events and a missing label are ignored.
 */
namespace RALNEZO
{
	public class TestModeDesc : UnityEngine.MonoBehaviour, EventManager.IHandler
	{
		public TestModeDesc() {
		}

		void Awake() {
			CommonEvent.Register(this);
		}

		void OnDestroy() {
			CommonEvent.Unregister(this);
		}

		public void OnEvent(IEvent iEvent)
		{
			CommonEvent cast = iEvent as CommonEvent;
			if(null == cast) {
				return;
			}

			if(cast.key != "TEST_MODE_DESC") {
				return;
			}

			UILabel label = this.gameObject.GetComponent<UILabel>();
			if(null == label) {
				return;
			}

			label.text = cast.value1;
		}
	}

} // end of namespace
