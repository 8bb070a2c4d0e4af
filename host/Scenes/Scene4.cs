using UnityEngine;

/// <summary>Level 3 book jigsaw: two puzzles of six pieces, each shown when the book's clip ends.</summary>
public static class Scene4Scene
{
    [Scene("Scene4")]
    public static void Build()
    {
        Kit.Level();
        Kit.Character("Pepa", PlayerType.pEpa, -7, -3);
        Kit.Character("George", PlayerType.george, 7, -3);

        var book = Kit.Obj("Book");
        Kit.Anim(book, ("book_open", 2f, "AnimEnd"), ("book_puzzle_2", 2f, "AnimEnd"));
        book.AddComponent<book_anim>();

        // Each puzzle: slots 1..6 on the book's page and pieces 1..6 below it, same names in both.
        foreach (var name in new[] { "Puzzle1", "Puzzle2" })
        {
            var puzzle = Kit.Obj(name);
            for (int i = 1; i <= 6; i++)
            {
                Kit.Sprite("Slot" + i, puzzle, -5.25f + i * 1.5f, 1.5f).AddComponent<DragGame_Parent>().number = i;
                Kit.Sprite("Piece" + i, puzzle, -5.25f + i * 1.5f, -3).AddComponent<DragGame_Child>().number = i;
            }
            puzzle.SetActive(false);
        }

        Kit.Obj("Scene4").AddComponent<Scene4>();
    }
}
