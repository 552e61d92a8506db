/*
 * Groups the game tests in one collection run one at a time.
 */
using Xunit;

[CollectionDefinition("Game", DisableParallelization = true)]
public class GameCollection
{
}
