/*
 * Fills signage list and detail view models and opens a scan page for a listener. The list loader
 * fetches the folder named by the id to set the title, then installs a paged LoadItems callback
 * and an InvalidateItems callback. On the first page the callback puts subfolders ahead of
 * signages; later pages carry signages only. The detail loader fetches a signage, then its
 * template and format, each wrapped in Try.
 */
using TELSALIA.Prideren.Application.Interfaces;
using TELSALIA.Data.Prideren.Interfaces;
using TELSALIA.Data.Prideren.Models;
using TELSALIA.Prideren.Application.ViewModels;
using System.Threading.Tasks;

using TELSALIA.Library.Classes;
using Xamarin.Forms;
using ZXing.Net.Mobile.Forms;
using ZXing;
using System;
using Ninject;

namespace TELSALIA.Prideren.Application.Controllers
{
    public class ScanController : BaseController
    {
        protected async Task load(SignagesIndexViewModel model, long folderId)
        {
            using (model.BeginUpdate())
            {
                var foldersRepository = this.UnitOfWork.Folders;
                var signagesRepository = this.UnitOfWork.Signages;

                // A folderId of zero or below fetches no folder, so the view title is left
                // unchanged.
                var folder = folderId > 0 ? await foldersRepository.Get(folderId) : null;

                model.Entities.LoadItems = async (search, pageIndex, pageSize) =>
                {
                    return await this.Try(async () =>
                    {
                        Paginated<object> result = new Paginated<object>(pageIndex, pageSize);

                        // Folders are added only on page 0, up to 999 sorted by name, so page 0
                        // can exceed pageSize: 3 folders plus 20 signages gives 23 items.
                        if (pageIndex == 0)
                        {
                            var folders = await foldersRepository.FindAll(folderId, search, 0, 999, "name", null);
                            result.Items.AddRange(folders.Items);
                        }

                        // Signages come newest first and are paged by the caller's pageIndex and
                        // pageSize.
                        var signages = await signagesRepository.FindAll(folderId, search, pageIndex, pageSize, "createdon desc", null);
                        result.Items.AddRange(signages.Items);

                        return result;
                    });
                };
                // Only the folders path is invalidated; the page arguments are ignored.
                model.Entities.InvalidateItems = (pageIndex, pageSize) =>
                {
                    Kernel.Get<IContext>().Invalidate("api/folders");
                };

                if (folder != null)
                {
                    this.View.Title = folder.Name;
                }

                await model.Entities.Load();
            }
        }

        protected async Task load(SignagesDetailViewModel model, long id)
        {
            using (model.BeginUpdate())
            {
                model.Entity = await this.Try(() => UnitOfWork.Signages.Get(id));
                // Template and Format read their IDs from Entity, so both must run after Entity is
                // loaded.
                model.Template = await this.Try(() => UnitOfWork.Templates.Get(model.Entity.Template.ID));
                model.Format = await this.Try(() => UnitOfWork.Formats.Get(model.Entity.Format.ID));
                // Gives text such as "Poster, A4" from the template and format names.
                model.TemplateAndFormat = string.Format("{0}, {1}", model.Template.Name, model.Format.Name);
                this.View.Title = model.Entity.Name;
            }
        }

        public Page Index(IScanListener listener, string title)
        {
            // The listener itself is passed as the page model.
            return this.Page(listener, "Index", title);
        }
    }
}
