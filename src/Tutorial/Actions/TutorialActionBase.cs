/*
 * Base for the tutorial steps that wait for game events. TutorialReceiver builds one step at a
 * time, calls Exception and then Init, and forwards events to OnEvent. It calls Dispose before
 * replacing the step, and a step ends by calling Execute.
 */
using UnityEngine;

using RALNEZO;

namespace RALNEZO.Tutorial.Actions
{
    public abstract class TutorialActionBase
    {
        protected Content.Flyweight.Tutorial tutorial;
        protected UIPanel panel;
        protected Transform holder;
        protected UIArrow uiArrow;
        protected bool isCritical;

        public abstract void Exception();
        public abstract void OnEvent(IEvent iEvent);

        public virtual void Init() { /* empty */ }

        protected bool isNullOrEmpty()
        {
            if (tutorial == null || string.IsNullOrEmpty(tutorial.ID))
                return true;

            return false;
        }

        protected virtual void Execute()
        {
            // ExecutedTutorial carries this step's ID, and TutorialManager.StartNextStep advances
            // only when it equals the current ID.
            ExecutedTutorial done = ExecutedTutorial.Instance();
            done.ID = tutorial.ID;
            done.Execute();
        }

        public void Dispose()
        {
            tutorial = null;
            panel = null;
            holder = null;
            uiArrow = null;
        }
    }
}
