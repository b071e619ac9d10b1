/// <summary>
/// Builds one CharacterActionData from a row's tokens, reading nineteen columns in a fixed order: a
/// CharacterType key, string-map ids, and size, movement, jump and special-move tuning numbers.
/// Each read takes the next token and advances tokenIndex, so the column order in the table and the
/// order of these reads must stay the same. A row with fewer than nineteen tokens throws
/// IndexOutOfRangeException, and tokens after the nineteenth are ignored.
/// </summary>
public class CharacterActionDataTableParser : ADataTableParser
{
    public CharacterActionDataTableParser() : base() { }

    protected override AData ReadData(string[] tokens)
    {
        int tokenIndex = 0;

        // The key column is parsed as CharacterType and then cast through int into the enum.
        CharacterType ID = (CharacterType)(int)Common.Parse(typeof(CharacterType), tokens[tokenIndex++]);

        int Name_StringMapID = (int)Common.Parse(typeof(int), tokens[tokenIndex++]);
        float Height = (float)Common.Parse(typeof(float), tokens[tokenIndex++]);
        float Weight = (float)Common.Parse(typeof(float), tokens[tokenIndex++]);
        float Collision_X = (float)Common.Parse(typeof(float), tokens[tokenIndex++]);
        float Collision_Y = (float)Common.Parse(typeof(float), tokens[tokenIndex++]);
        float Speed_X = (float)Common.Parse(typeof(float), tokens[tokenIndex++]);
        // PowerStringMapID and SpeStringMapID are ids into the string map, not numbers used in
        // play, so they stay ints while their neighbours are floats.
        int PowerStringMapID = (int)Common.Parse(typeof(int), tokens[tokenIndex++]);
        float ImpactValue = (float)Common.Parse(typeof(float), tokens[tokenIndex++]);
        float Jump_Max_Height = (float)Common.Parse(typeof(float), tokens[tokenIndex++]);
        float Gravitional_Acceleration = (float)Common.Parse(typeof(float), tokens[tokenIndex++]);
        float Jump_Delay = (float)Common.Parse(typeof(float), tokens[tokenIndex++]);
        int SpeStringMapID = (int)Common.Parse(typeof(int), tokens[tokenIndex++]);
        // Runup time is read as a float but passed to the constructor through an int cast, which
        // truncates toward zero: 2.9 becomes 2 and -0.5 becomes 0.
        float Spe_Runup_Time = (float)Common.Parse(typeof(float), tokens[tokenIndex++]);
        float Spe_Speed_Boost_Ratio = (float)Common.Parse(typeof(float), tokens[tokenIndex++]);
        float Spe_Start_Gravity = (float)Common.Parse(typeof(float), tokens[tokenIndex++]);
        float Spe_By_Step_Ratio_1 = (float)Common.Parse(typeof(float), tokens[tokenIndex++]);
        float Spe_By_Step_Ratio_2 = (float)Common.Parse(typeof(float), tokens[tokenIndex++]);
        float Spe_Bounce_Time = (float)Common.Parse(typeof(float), tokens[tokenIndex++]);

        // Arguments go in the same order the columns were read, so adding a column means changing
        // the reads and this argument list together.
        CharacterActionData data = new CharacterActionData(ID
            , Name_StringMapID
            , Height
            , Weight
            , Collision_X
            , Collision_Y
            , Speed_X
            , PowerStringMapID
            , ImpactValue
            , Jump_Max_Height
            , Gravitional_Acceleration
            , Jump_Delay
            , SpeStringMapID
            , (int)Spe_Runup_Time
            , Spe_Speed_Boost_Ratio
            , Spe_Start_Gravity
            , Spe_By_Step_Ratio_1
            , Spe_By_Step_Ratio_2
            , Spe_Bounce_Time);

        return data;
    }
}
