// Stand-in for the KBEngine client plugin: ScriptModule, Property and Method, the entity
// definition records EntityDef fills in.
namespace KBEngine
{
    using System;
    using System.Collections.Generic;

    public class ScriptModule
    {
        public string name;
        public bool usePropertyDescrAlias;
        public bool useMethodDescrAlias;

        public Dictionary<string, Property> propertys = new Dictionary<string, Property>();
        public Dictionary<UInt16, Property> idpropertys = new Dictionary<UInt16, Property>();

        public Dictionary<string, Method> methods = new Dictionary<string, Method>();
        public Dictionary<string, Method> base_methods = new Dictionary<string, Method>();
        public Dictionary<string, Method> cell_methods = new Dictionary<string, Method>();

        public Dictionary<UInt16, Method> idmethods = new Dictionary<UInt16, Method>();
        public Dictionary<UInt16, Method> idbase_methods = new Dictionary<UInt16, Method>();
        public Dictionary<UInt16, Method> idcell_methods = new Dictionary<UInt16, Method>();

        /// <summary>
        /// Only stores the name. The plugin's ScriptModule also searches the loaded assemblies for
        /// an entity class of this name and logs an error when it finds none.
        /// </summary>
        public ScriptModule(string modulename)
        {
            name = modulename;
        }
    }

    public class Property
    {
        // Property flags as the server's entity definitions use them.
        public const UInt32 ED_FLAG_CELL_PUBLIC_AND_OWN = 0x00000008;
        public const UInt32 ED_FLAG_OWN_CLIENT = 0x00000010;
        public const UInt32 ED_FLAG_BASE_AND_CLIENT = 0x00000020;
        public const UInt32 ED_FLAG_BASE = 0x00000040;

        public string name = "";
        public UInt16 properUtype = 0;
        public UInt32 properFlags = 0;
        public Int16 aliasID = -1;
        public object defaultVal = null;

        public bool isBase()
        {
            return (properFlags & (ED_FLAG_BASE_AND_CLIENT | ED_FLAG_BASE)) != 0;
        }

        public bool isOwnerOnly()
        {
            return (properFlags & (ED_FLAG_CELL_PUBLIC_AND_OWN | ED_FLAG_OWN_CLIENT)) != 0;
        }
    }

    public class Method
    {
        public string name = "";
        public UInt16 methodUtype = 0;
        public Int16 aliasID = -1;
        public List<DATATYPE_BASE> args = null;
    }
}
