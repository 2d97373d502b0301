/*
 * Opens nested Lua modules that match the C# namespaces and registers each generated wrap inside
 * the module for its type.
 */
using LuaInterface;

namespace LuaFramework
{
    public static class LuaBinder
    {
        /// <summary>
        /// Registers every wrap in the module its type's namespace names.
        /// </summary>
        public static void Bind(LuaState L)
        {
            // The types without a namespace register here, in the module opened with a null name,
            // before any named module is opened.
            L.BeginModule(null);
            BuffRuleWrap.Register(L);
            BuffTypeWrap.Register(L);
            BuildingTypeWrap.Register(L);
            CreatorWrap.Register(L);
            SkillBufferWrap.Register(L);
            SkillConditionWrap.Register(L);
            SkillEffectTypeWrap.Register(L);
            SkillObjTypeWrap.Register(L);
            SkillTypeWrap.Register(L);
            SoundInfoBaseWrap.Register(L);
            L.BeginModule("LuaFramework");
            LuaFramework_LuaHelperWrap.Register(L);
            LuaFramework_LuaUtilWrap.Register(L);
            LuaFramework_ResourceManagerWrap.Register(L);
            LuaFramework_SoundManagerWrap.Register(L);
            L.EndModule();
            // System, Net and Sockets nest three deep, so three EndModule calls follow the socket
            // wrap, and a fourth closes the null-named module.
            L.BeginModule("System");
            L.BeginModule("Net");
            L.BeginModule("Sockets");
            System_Net_Sockets_SocketWrap.Register(L);
            L.EndModule();
            L.EndModule();
            L.EndModule();
            L.EndModule();
        }
    }
}
