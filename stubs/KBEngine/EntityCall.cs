// Stand-in for the KBEngine client plugin: EntityCall, a handle on the server part (base or cell)
// of an entity. The generated EntityBaseEntityCall_*/EntityCellEntityCall_* classes call
// newCall, write the arguments into the returned bundle and call sendCall.
namespace KBEngine
{
    public class EntityCall
    {
        public enum ENTITYCALL_TYPE
        {
            ENTITYCALL_TYPE_CELL = 0,
            ENTITYCALL_TYPE_BASE = 1
        }

        public int id = 0;
        public string className = "";
        public ENTITYCALL_TYPE type = ENTITYCALL_TYPE.ENTITYCALL_TYPE_CELL;
        public Bundle bundle = null;

        public EntityCall(int eid, string ename)
        {
            id = eid;
            className = ename;
        }

        public bool isBase() { return type == ENTITYCALL_TYPE.ENTITYCALL_TYPE_BASE; }
        public bool isCell() { return type == ENTITYCALL_TYPE.ENTITYCALL_TYPE_CELL; }

        /// <summary>
        /// Starts a call of the named base or cell method: message id, entity id, component
        /// property id and the method's utype. Returns null for a method the module lacks.
        /// </summary>
        public Bundle newCall(string methodName, ushort entitycomponentPropertyID)
        {
            ScriptModule module = EntityDef.moduledefs[className];
            Method method;
            if (!(isBase() ? module.base_methods : module.cell_methods).TryGetValue(methodName, out method))
            {
                Dbg.ERROR_MSG("EntityCall::newCall: " + className + " has no " + (isBase() ? "base" : "cell") + " method " + methodName);
                return null;
            }
            bundle = new Bundle();
            bundle.newMessage(isBase() ? Messages.BaseCall : Messages.CellCall);
            bundle.writeInt32(id);
            bundle.writeUint16(entitycomponentPropertyID);
            bundle.writeUint16(method.methodUtype);
            return bundle;
        }

        /// <summary>Sends the given bundle, or the one newCall started when it is null.</summary>
        public void sendCall(Bundle inbundle)
        {
            Bundle b = inbundle ?? bundle;
            bundle = null;
            if (b != null)
                KBEngineApp.app.send(b);
        }
    }
}
