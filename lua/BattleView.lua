-- The battle's view side that the C# calls: hit points (the hub's ShowHp, a unit's ShowNpcHp and NotShowHp), the
-- hub's energy (HingeEnergy is read back; testPower sets it, RemoveBuilding gives a removed building's cost back),
-- the end of a battle (HingeDeath and GameFail lose it, GameWin wins it) and what skills and effects report.
BattleView = { energy = 0, hp = {}, calls = {} }

local function note(name)
    return function(...) BattleView.calls[name] = { ... } end
end

function BattleView.ShowHp(value)
    BattleView.hubHp = value
end

function BattleView.ShowNpcHp(tr, value, maxHp)
    BattleView.hp[tr] = value
end

function BattleView.NotShowHp(obj)
    BattleView.hp[obj.transform] = nil
end

function BattleView.HingeEnergy()
    return BattleView.energy
end

function BattleView.testPower(sp)
    BattleView.energy = sp
end

function BattleView.RemoveBuilding(useEnergy)
    BattleView.energy = BattleView.energy + useEnergy
end

function BattleView.GameFail()
    BattleView.result = "fail"
end

function BattleView.GameWin()
    BattleView.result = "win"
end

BattleView.HingeDeath = BattleView.GameFail

for _, name in ipairs { "ZDSkillAnimationCutDown", "SetCurrentPower", "EnergySkillCost", "ReduceEnergy", "CutDownSkill",
    "ShowText", "CSCallshowAttribute", "HideAttribute", "ReStartForEditor" } do
    BattleView[name] = note(name)
end
