/*
 * Holds one quiz question loaded from JSON, with its answer, three wrong answers, explanation and
 * hint link. It also returns the four choices in random order and checks a picked choice by exact
 * string match.
 */
using System;
using UnityEngine;
using TMPro;
using UnityEngine.UI;


namespace Quiz
{
    [System.Serializable]
    public class QuestionData
    {
        public int Id;
        public string Category;
        public string QUESTION;       // 문제
        public string ANSWER;         // 정답
        public string INCORRECT_ANSWER_1; // 오답 1
        public string INCORRECT_ANSWER_2; // 오답 2
        public string INCORRECT_ANSWER_3; // 오답 3
        public string EXPLANATION; // 해설
        public string URL;   // URL


        public string[] GetShuffledAnswers()
        {
            // 예: { "정답", "오답", "오답", "오답" }를 섞어서 리턴
            var arr = new[] { ANSWER, INCORRECT_ANSWER_1, INCORRECT_ANSWER_2, INCORRECT_ANSWER_3 };
            // This is a Fisher–Yates shuffle; Range's int upper bound is exclusive, so i + 1 lets
            // an element stay where it is.
            for (int i = arr.Length - 1; i > 0; i--)
            {
                int r = UnityEngine.Random.Range(0, i + 1);
                var tmp = arr[i];
                arr[i] = arr[r];
                arr[r] = tmp;
            }
            return arr;
        }

        public bool CheckAnswer(string selectedAnswer)
        {
            return selectedAnswer == ANSWER;
        }
    }

    /// <summary>
    /// JsonUtility cannot parse a bare top-level array, so the loader wraps the array in this
    /// object.
    /// </summary>
    [System.Serializable]
    public class QuestionDataWrapper
    {
        public QuestionData[] questions;
    }
}
