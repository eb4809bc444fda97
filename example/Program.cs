/*
 * Builds a command with a dice switch and a TOTP switch, then runs whichever switches the
 * command-line arguments name.
 */
using VelteRia.Args;
using VelteRia.Totp;
using VelteRia.Trpg;

var command = new ArgsCommand();
command["dice"].SetAction(() => Console.WriteLine(Dice.Roll("2d6+3")));
command["totp"].SetAction(() =>
{
    var secret = OtpUtils.GenerateSecretKey();
    Console.WriteLine($"{secret} {Totp.GenerateTotp(secret, DateTimeOffset.UtcNow.ToUnixTimeSeconds())}");
});
command.Execute(args);
