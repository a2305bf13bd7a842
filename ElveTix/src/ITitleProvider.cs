using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Welrano.RCPlugin.Venue
{
    /// <summary>
    /// A source of titles: it connects, then lists the titles and, per title, its SKUs, genres
    /// and metadata.
    /// </summary>
    internal interface ITitleProvider
    {
        bool Connect(string connectString);

        void getAllTitles(ObservableCollection<MovieTitle> movies);

        void getSkus(MovieTitle title, ObservableCollection<Sku> skus);

        void getGenres(MovieTitle title, List<string> genres);

        void getMetaData(MovieTitle title, TitleMetaData metaData);
    }
}
