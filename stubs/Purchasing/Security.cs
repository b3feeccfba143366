// Stand-in for Unity IAP's receipt validation namespace (UnityEngine.Purchasing.Security): the game
// only imports the namespace, so this holds one empty marker type to make it exist.
namespace UnityEngine.Purchasing.Security
{
	public static class SecurityNamespace { }
}
