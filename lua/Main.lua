-- Run by LuaManager.InitStart (DoFile "Main", then Main()) once the bundle manifest is loaded.
require "Network"

function Main()
    print("Main: lua started")
end
