/*
 * Creates and removes the schema for a tagging model in which articles and quests share one
 * Taggables key table and link to tags through a join table. Up builds the two base tables first,
 * then the join table and the per-type tables that point into them. Down removes indexes and
 * foreign keys before dropping tables in reverse order. The metadata members let Entity Framework
 * record this migration and compare its stored model with the current one.
 */
namespace ConsoleApplication1.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    public sealed class test : DbMigration, IMigrationMetadata
    {
        /// <summary>
        /// Looks up resources by this class's type, so it reads the resource file compiled with
        /// this migration, which holds the Target model snapshot.
        /// </summary>
        private readonly ResourceManager Resources = new ResourceManager(typeof(test));

        string IMigrationMetadata.Id
        {
            get { return "201301071323406_test"; }
        }

        string IMigrationMetadata.Source
        {
            get { return null; }
        }

        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }

        public override void Up()
        {
            CreateTable(
                "dbo.Tags",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Name = c.String(),
                    })
                .PrimaryKey(t => t.Id);
            
            // Taggables holds only an identity key; each Article or Quest row reuses that key as
            // its own primary key.
            CreateTable(
                "dbo.Taggables",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                    })
                .PrimaryKey(t => t.Id);
            
            // Join table for the many-to-many mapping in Repository. The composite key stops one
            // tag being linked twice to the same item, and cascade delete removes links when
            // either side is deleted.
            CreateTable(
                "dbo.TaggableTags",
                c => new
                    {
                        Taggable_Id = c.Int(nullable: false),
                        Tag_Id = c.Int(nullable: false),
                    })
                .PrimaryKey(t => new { t.Taggable_Id, t.Tag_Id })
                .ForeignKey("dbo.Taggables", t => t.Taggable_Id, cascadeDelete: true)
                .ForeignKey("dbo.Tags", t => t.Tag_Id, cascadeDelete: true)
                .Index(t => t.Taggable_Id)
                .Index(t => t.Tag_Id);
            
            // Id is not an identity here: it is copied from the Taggables row and is also a
            // foreign key to it, without cascade delete.
            CreateTable(
                "dbo.Articles",
                c => new
                    {
                        Id = c.Int(nullable: false),
                        Name = c.String(),
                        ArticleType = c.String(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.Taggables", t => t.Id)
                .Index(t => t.Id);
            
            CreateTable(
                "dbo.Quests",
                c => new
                    {
                        Id = c.Int(nullable: false),
                        Name = c.String(),
                        QuestType = c.String(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.Taggables", t => t.Id)
                .Index(t => t.Id);
            
        }
        
        public override void Down()
        {
            // Indexes and foreign keys go first, and tables that reference Taggables and Tags are
            // dropped before those two, so no drop fails on a remaining reference.
            DropIndex("dbo.Quests", new[] { "Id" });
            DropIndex("dbo.Articles", new[] { "Id" });
            DropIndex("dbo.TaggableTags", new[] { "Tag_Id" });
            DropIndex("dbo.TaggableTags", new[] { "Taggable_Id" });
            DropForeignKey("dbo.Quests", "Id", "dbo.Taggables");
            DropForeignKey("dbo.Articles", "Id", "dbo.Taggables");
            DropForeignKey("dbo.TaggableTags", "Tag_Id", "dbo.Tags");
            DropForeignKey("dbo.TaggableTags", "Taggable_Id", "dbo.Taggables");
            DropTable("dbo.Quests");
            DropTable("dbo.Articles");
            DropTable("dbo.TaggableTags");
            DropTable("dbo.Taggables");
            DropTable("dbo.Tags");
        }
    }
}
