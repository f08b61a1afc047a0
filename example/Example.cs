#:project ../src/UserAuth.csproj
using static UserAuth.UserAuth;

int n = Init();
foreach (string arg in args)
{
    // Arguments are joined in order, so the first must carry the URL.
    Append(n, arg);
}
Console.WriteLine(Auth(n));
