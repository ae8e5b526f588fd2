/*
 * Shapes of the API answer that carries banners and news together; each list sits under its own
 * Data wrapper, so readers reach the items through Banners.Data and News.Data.
 */
using System.Collections.Generic;

namespace JalsaVel.Api.Model.BannersNews
{
    public class Banner
    {
        public string ImageUrl { get; set; }
        /// <summary>
        /// Null for a banner that opens nothing; such banners are dropped.
        /// </summary>
        public string ClickUrl { get; set; }
    }

    public class News
    {
        public string Body { get; set; }
    }

    public class BannersData
    {
        public IEnumerable<Banner> Data { get; set; }
    }

    public class NewsData
    {
        public List<News> Data { get; set; }
    }

    public class BannersNewsResponse
    {
        public BannersData Banners { get; set; }
        public NewsData News { get; set; }
    }
}
