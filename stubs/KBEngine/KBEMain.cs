// Stand-in for the KBEngine client plugin: KBEMain, the component that starts the plugin and
// drives it each frame: it handles the in-events fired before this frame, what the network
// delivered, then the out-events fired before this frame (events fired meanwhile wait for the
// next frame).
namespace KBEngine
{
    using UnityEngine;

    public class KBEMain : MonoBehaviour
    {
        public KBEngineApp gameapp = null;
        public string ip = "127.0.0.1";
        public int port = 20013;

        bool updatedThisFrame = false;

        protected virtual void Start()
        {
            installEvents();
            initKBEngine();
        }

        /// <summary>Hook for subclasses to register their own events; the plugin needs none.</summary>
        public virtual void installEvents()
        {
        }

        public virtual void initKBEngine()
        {
            if (KBEngineApp.app != null)
                KBEngineApp.app.destroy();
            gameapp = new KBEngineApp(ip, port);
        }

        protected virtual void Update()
        {
            updatedThisFrame = true;
            KBEUpdate();
        }

        /// <summary>
        /// A subclass that declares its own Update (as clientapp does) hides the one above from
        /// the player loop, as in Unity; then the frame's work is done here instead.
        /// </summary>
        protected virtual void LateUpdate()
        {
            if (!updatedThisFrame)
                KBEUpdate();
            updatedThisFrame = false;
        }

        public void KBEUpdate()
        {
            System.Collections.Generic.List<Event.EventObj> ins = Event.takeFiredIn();
            System.Collections.Generic.List<Event.EventObj> outs = Event.takeFiredOut();
            Event.handleIn(ins);
            if (KBEngineApp.app != null)
                KBEngineApp.app.process();
            Event.handleOut(outs);
        }

        protected virtual void OnDestroy()
        {
            if (gameapp != null)
                gameapp.destroy();
            gameapp = null;
        }
    }
}
