// Bulleting.cs and BuildEnergyCut.cs import this namespace; they use nothing from it.
namespace Assets.Script.Common
{
}
