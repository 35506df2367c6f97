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
                var tag1 = new Tag();
                tag1.Name = "test1";
                c.Tags.Add(tag1);
                c.SaveChanges();

                tag1 = new Tag();
                tag1.Name = "test2";
                c.Tags.Add(tag1);
                c.SaveChanges();

                tag1 = new Tag();
                tag1.Name = "test3";
                c.Tags.Add(tag1);
                c.SaveChanges();

                tag1 = new Tag();
                tag1.Name = "test4";
                c.Tags.Add(tag1);
                c.SaveChanges();
            }

            {
                var a1 = new Article();
                a1.Tags = c.Tags.ToList();
                a1.Name = "article 1";
                c.Taggables.Add(a1);

                var a2 = new Quest();
                a2.Tags = c.Tags.ToList().Skip(2).ToList();
                c.Taggables.Add(a2);
                c.SaveChanges();
            }

            var test = c.Taggables.Where(ttt => ttt is Article).ToList();
        }
    }
}
