/*
 * Two end-to-end tests run against the file Blog.db. The first runs the program's entry point on a
 * fresh file and checks the article, the quest and the tags it saved. The second applies the
 * migrations through DbMigrator and then reverts them, checking the migration history after each
 * step.
 */
namespace ConsoleApplication1.Tests
{
    using System.Data.Entity;
    using System.Data.Entity.Migrations;
    using System.IO;
    using System.Linq;
    using ConsoleApplication1.Migrations;
    using Xunit;

    public class ProgramTests
    {
        [Fact]
        public void FirstStartCreatesDatabaseAndSavesTaggedArticleAndQuest()
        {
            // Removing the file makes the following run start with no database at all.
            File.Delete("Blog.db");

            typeof(Repository).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });

            using (var c = new Repository())
            {
                var article = c.Taggables.OfType<Article>().Include(a => a.Tags).Single();
                var quest = c.Taggables.OfType<Quest>().Include(q => q.Tags).Single();
                Assert.Equal("article 1", article.Name);
                Assert.Equal(new[] { "test1", "test2", "test3", "test4" }, article.Tags.Select(t => t.Name).OrderBy(n => n));
                Assert.Equal(new[] { "test3", "test4" }, quest.Tags.Select(t => t.Name).OrderBy(n => n));
            }
        }

        [Fact]
        public void MigrationTestIsAppliedAndReverted()
        {
            File.Delete("Blog.db");
            var migrator = new DbMigrator(new Configuration());

            migrator.Update();
            Assert.Equal(new[] { "201301071323406_test" }, migrator.GetDatabaseMigrations());

            // The target "0" migrates down past every applied migration, so the history is
            // expected to be empty afterwards.
            migrator.Update("0");
            Assert.Empty(migrator.GetDatabaseMigrations());
        }
    }
}
