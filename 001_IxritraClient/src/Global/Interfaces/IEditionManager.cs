/*
 * Edition contract covering async authentication and close handling, server-name lookup, dongle
 * update, RSA public parameters and whether the articles pane opens at startup.
 */
using System.Threading.Tasks;
using Ixritra.Shared.NetStandard.Enumerations;

namespace Ixritra.Client.Global.Interfaces
{
    public interface IEditionManager
    {
        Task AuthenticateAsync();

        bool OpenArticlesPaneOnStartup { get; }

        void UpdateDongle();

        string RsaPublicParameters { get; }

        //当前软件版本
        ApplicationEditions ApplicationEdition { get; }

        Task OnClosingAsync();

        Task<string> GetServerNameAsync();
    }
}
