// Stand-in for the KBEngine client plugin: Entity, the base of the generated *Base classes.
// KBEngineApp creates entities by class name and calls the virtuals below as server data
// arrives.
namespace KBEngine
{
    using UnityEngine;

    public class Entity
    {
        public int id = 0;
        public string className = "";
        public Vector3 position = new Vector3(0f, 0f, 0f);
        public Vector3 direction = new Vector3(0f, 0f, 0f);

        /// <summary>Set once __init__ has run.</summary>
        public bool inited = false;
        /// <summary>Set while the entity has a cell part in the client's world.</summary>
        public bool inWorld = false;

        public Entity() { }

        public bool isPlayer()
        {
            return KBEngineApp.app != null && id == KBEngineApp.app.entity_id;
        }

        public virtual void __init__() { }
        public virtual void onDestroy() { }

        public virtual void onGetBase() { }
        public virtual void onGetCell() { }
        public virtual void onLoseCell() { }
        public virtual EntityCall getBaseEntityCall() { return null; }
        public virtual EntityCall getCellEntityCall() { return null; }

        public virtual void onRemoteMethodCall(MemoryStream stream) { }
        public virtual void onUpdatePropertys(MemoryStream stream) { }
        public virtual void callPropertysSetMethods() { }

        public virtual void onPositionChanged(Vector3 oldValue) { }
        public virtual void onDirectionChanged(Vector3 oldValue) { }
    }
}
