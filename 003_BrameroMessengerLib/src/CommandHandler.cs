namespace Bramero.Messenger.Lib
{
    /// <summary>
    /// Polecenie przysłane pocztą (temat "ARESCMD:polecenie"): profil, który je odebrał, treść polecenia
    /// i adres nadawcy. Zgłaszane przez clsMailClient.ReceivedCommand.
    /// </summary>
    public delegate void CommandHandler(string profileId, string command, string sender);
}
