/*
 * Fills the database with four tags, links them to an article and a quest, then reads back every
 * article.
 */
namespace ConsoleApplication1
{
    using System.Linq;
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using ConsoleApplication1.Migrations;
    class Program
    {
        static void Main(string[] args)
        {
            var c = new Repository();

            {
                var tag = new Tag();
                tag.Name = "test1";
                c.Tags.Add(tag);
                // Saving after each tag gives it a database-assigned Id before the next one is
                // added.
                c.SaveChanges();

                tag = new Tag();
                tag.Name = "test2";
                c.Tags.Add(tag);
                c.SaveChanges();

                tag = new Tag();
                tag.Name = "test3";
                c.Tags.Add(tag);
                c.SaveChanges();

                tag = new Tag();
                tag.Name = "test4";
                c.Tags.Add(tag);
                c.SaveChanges();
            }

            {
                var article = new Article();
                article.Tags = c.Tags.ToList();
                article.Name = "article 1";
                c.Taggables.Add(article);

                var quest = new Quest();
                // Skips the first two tags the query returns, so with the four rows above the
                // quest gets two tags. Without an OrderBy, that order is whatever the database
                // returns.
                quest.Tags = c.Tags.ToList().Skip(2).ToList();
                c.Taggables.Add(quest);
                c.SaveChanges();
            }

            var articles = c.Taggables.Where(taggable => taggable is Article).ToList();
        }
    }
}
