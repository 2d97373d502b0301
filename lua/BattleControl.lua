-- Battle tables the C# reads by id (BattleControl.GetSkillEffectInfo, AddBuffer, the effect classes, MapManager).
-- The level's data fills them: an entry holds the C# object's field names and values, id lists as "1,2" and tile
-- areas as "x,y|x,y".
BattleControl = {
    results = {}, -- effect id -> EffectInfo {bufferId =, param1 = ... param4 =}
    buffs = {},   -- buff id -> SkillBuffer fields (effectIds, AddEffectIds, RemoveEffectIds as id lists)
    skills = {},  -- skill id -> SkillInfo fields (effects, buffs, bullets as id lists; EffAreas an area)
    bullets = {}, -- bullet id -> BulletInfo fields (TriggerResult an id list, Range an area)
    npcs = {},    -- npc id -> TowerInfo fields (skills an id list, DicAttribute {[key] = value}, areas)
    ranges = {},  -- range id -> area
}

local function new(name)
    return SkillBuffer.New():GetType().Assembly:CreateInstance(name)
end

local function ids(list, s)
    for n in tostring(s):gmatch("-?%d+") do list:Add(tonumber(n)) end
end

local function areas(list, s)
    local p = new("SkillInfo")
    p:ParserEffAreas(s)
    list:AddRange(p.EffAreas)
end

local function fill(o, t, lists)
    for k, v in pairs(t or {}) do
        if lists[k] then lists[k](o, v, k) else o[k] = v end
    end
    return o
end

local function idList(o, v, k) ids(o[k], v) end
local function areaList(o, v, k) areas(o[k], v) end

local buffLists = { effectIds = idList, AddEffectIds = idList, RemoveEffectIds = idList }
local bulletLists = { TriggerResult = idList, Range = areaList }
local skillLists = {
    effects = idList,
    EffAreas = function(o, v) o:ParserEffAreas(v) end,
    buffs = function(o, v)
        for n in tostring(v):gmatch("-?%d+") do
            local b = SkillBuffer.New()
            BattleControl.GetSkillBuffInfo(tonumber(n), b)
            o.skillBuffers:Add(b)
            o.buffIds:Add(tonumber(n))
        end
    end,
    bullets = function(o, v)
        for n in tostring(v):gmatch("-?%d+") do o.bulletInfos:Add(BattleControl.GetBulletInfo(tonumber(n))) end
    end,
}
local npcLists = {
    walkFrame = idList, AttackAreas = areaList, PosAreas = areaList,
    DicAttribute = function(o, v) for k, x in pairs(v) do o.DicAttribute:set_Item(k, x) end end,
    skills = function(o, v)
        for n in tostring(v):gmatch("-?%d+") do
            local s = BattleControl.GetSkillInfoBykey(tonumber(n))
            s.towerInfo = o
            o.skillInfo:Add(s)
        end
    end,
}

-- Fills every field, so the EffectInfo the C# reuses for the next id keeps nothing of this one.
function BattleControl.GetSkillResultInfo(id, info)
    local r = BattleControl.results[id] or {}
    info.bufferId = r.bufferId or 0
    for i = 1, 4 do info["param" .. i] = tostring(r["param" .. i] or "") end
end

function BattleControl.GetSkillBuffInfo(id, buffer)
    buffer.id = id
    fill(buffer, BattleControl.buffs[id], buffLists)
end

function BattleControl.GetSkillInfoBykey(id)
    local s = new("SkillInfo")
    s.SkillId = id
    return fill(s, BattleControl.skills[id], skillLists)
end

function BattleControl.GetBulletInfo(id)
    local b = new("BulletInfo")
    b.ID = id
    return fill(b, BattleControl.bullets[id], bulletLists)
end

function BattleControl.GetNpcInfoKey(id, info)
    info.prefabID = id
    fill(info, BattleControl.npcs[id], npcLists)
end

function BattleControl.GetRangeInfo(id, list)
    if BattleControl.ranges[id] then areas(list, BattleControl.ranges[id]) end
end
