-- The level side of the battle that the C# calls: ObjFactory (SetAllData on a spawn, GameResult on a release),
-- BattleControl.MonsterCount (GetMonsterCount with 0: no monster is left, the level is won), PlayerBase.InitSkill
-- (CreateHp at birth), Death (RemoveBuildingsCount for a building of the player's camp), the GM panel (pause and
-- go on creating monsters).
LevelControl = { units = {}, buildings = 0, creating = true }

function LevelControl.SetAllData(obj)
    LevelControl.units[obj] = true
end

function LevelControl.GameResult(tr)
    LevelControl.units[tr.gameObject] = nil
end

function LevelControl.GetMonsterCount(count)
    LevelControl.win = count == 0
end

function LevelControl.CreateHp(obj)
end

function LevelControl.RemoveBuildingsCount()
    LevelControl.buildings = LevelControl.buildings - 1
end

function LevelControl.PauseCreateMonster()
    LevelControl.creating = false
end

function LevelControl.StartCreateMonster()
    LevelControl.creating = true
end
