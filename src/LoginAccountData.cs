/*
 * The account half of a login record (UserData); nothing reads its fields yet.
 */

public class LoginAccountData
{
}
