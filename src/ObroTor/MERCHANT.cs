/*
 * Merchant kinds start at 1, so the default value 0 names no member.
 */
namespace ObroTor {
public enum MERCHANT
{
	TIP = 1,
	ZDO = 2,
	VTC = 3,
	MOBILE = 4,
	ONLINE = 5,
	INTERCOM = 6,
}
}
