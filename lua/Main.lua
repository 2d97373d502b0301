-- Run by LuaManager.InitStart (DoFile "Main", then Main()) once the bundle manifest is loaded.
require "Network"
require "LevelControl"
require "BattleView"
require "Socket"
require "BattleControl"

function Main()
    print("Main: lua started")
end
