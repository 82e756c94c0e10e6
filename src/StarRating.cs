/// <summary>
/// A rating of one to three stars, where Star1 is 0 and Star3 is 2.
/// </summary>
public enum StarRating
{
    Star1,
    Star2,
    Star3
}
