/*
 * Base for one tutorial script: a subclass runs its steps in Play as a coroutine, can block
 * triggering through Satisfy, and reaches the shared tutorial scene and constants.
 */
using System.Collections;

namespace Dravonix.Unity
{
    public abstract class TutorialBase
    {
        public abstract IEnumerator Play (ConfTutorial conf);

        public virtual bool Satisfy ()
        {
            return true;
        }


        protected SceneTutorial Tutorial {
            get {
                return Bean<SceneTutorial>.Instance;
            }
        }

        protected ConfTutorialConst Const {
            get {
                return Config.tutorialconst;
            }
        }
    }
}
