/*
 * Decides whether a single UTF-16 char counts as a pictorial symbol by testing it against three
 * fixed char tables, one after another. IsPictorialSymbol logs the char's code, then checks the
 * softbank, au and docomo tables in that order and stops at the first hit. Read the result
 * carefully: a hit in any table returns false, and a char found in none returns true, so callers
 * must treat false as "is a pictorial symbol". No code here writes to the tables after they are
 * initialised, so calls share no changing state and need no set-up or call order.
 */
using System;
using System.Linq;

//--------------------------------------------
//--------------------------------------------
//絵文字関連のコントローラ
//取得した値が絵文字であるかの判定を行う
//
public class PictorialSymbolContoller
{
	static char[] softbankPictorialSymbol = {
		'\u0F74', '\u1F74', '\u2F74', '\u3F74', '\u4F74', '\u5F74', '\u6F74', '\u7F74', '\u8F74', '\u9F74', '\uAF74', '\uBF74', '\uCF74', '\uDF74', '\uEF74', '\uFF74',
		'\u0F75', '\u1F75', '\u2F75', '\u3F75', '\u4F75', '\u5F75', '\u6F75', '\u7F75', '\u8F75', '\u9F75', '\uAF75', '\uBF75', '\uCF75', '\uDF75', '\uEF75', '\uFF75',
		'\u0F76', '\u1F76', '\u2F76', '\u3F76', '\u4F76', '\u5F76', '\u6F76', '\u7F76', '\u8F76', '\u9F76', '\uAF76', '\uBF76', '\uCF76', '\uDF76', '\uEF76', '\uFF76',
		'\u0F77', '\u1F77', '\u2F77', '\u3F77', '\u4F77', '\u5F77', '\u6F77', '\u7F77', '\u8F77', '\u9F77', '\uAF77', '\uBF77', '\uCF77', '\uDF77', '\uEF77', '\uFF77',
		'\u0F78', '\u1F78', '\u2F78', '\u3F78', '\u4F78', '\u5F78', '\u6F78', '\u7F78', '\u8F78', '\u9F78', '\uAF78', '\uBF78', '\uCF78', '\uDF78', '\uEF78', '\uFF78',
		'\u0F79', '\u1F79', '\u2F79', '\u3F79', '\u4F79', '\u5F79', '\u6F79', '\u7F79', '\u8F79', '\u9F79', '\uAF79', '\uBF79', '\uCF79', '\uDF79', '\uEF79', '\uFF79',
		'\u0F7A', '\u1F7A', '\u2F7A', '\u3F7A', '\u4F7A', '\u5F7A', '\u6F7A', '\u7F7A', '\u8F7A', '\u9F7A', '\uAF7A', '\uBF7A', '\uCF7A', '\uDF7A', '\uEF7A', '\uFF7A',
		'\u0F7B', '\u1F7B', '\u2F7B', '\u3F7B', '\u4F7B', '\u5F7B', '\u6F7B', '\u7F7B', '\u8F7B', '\u9F7B', '\uAF7B', '\uBF7B', '\uCF7B', '\uDF7B', '\uEF7B', '\uFF7B',
		'\u0F7C', '\u1F7C', '\u2F7C', '\u3F7C', '\u4F7C', '\u5F7C', '\u6F7C', '\u7F7C', '\u8F7C', '\u9F7C', '\uAF7C', '\uBF7C', '\uCF7C', '\uDF7C', '\uEF7C', '\uFF7C',
		'\u0F7D', '\u1F7D', '\u2F7D', '\u3F7D', '\u4F7D', '\u5F7D', '\u6F7D', '\u7F7D', '\u8F7D', '\u9F7D', '\uAF7D', '\uBF7D', '\uCF7D', '\uDF7D', '\uEF7D', '\uFF7D',
		'\u0F7E', '\u1F7E', '\u2F7E', '\u3F7E', '\u4F7E', '\u5F7E', '\u6F7E', '\u7F7E', '\u8F7E', '\u9F7E', '\uAF7E', '\uBF7E', '\uCF7E', '\uDF7E', '\uEF7E', '\uFF7E',
		'\u0F7F', '\u1F7F', '\u2F7F', '\u3F7F', '\u4F7F', '\u5F7F', '\u6F7F', '\u7F7F', '\u8F7F', '\u9F7F', '\uAF7F', '\uBF7F', '\uCF7F', '\uDF7F', '\uEF7F', '\uFF7F',
		'\u0F94', '\u1F94', '\u2F94', '\u3F94', '\u4F94', '\u5F94', '\u6F94', '\u7F94', '\u8F94', '\u9F94', '\uAF94', '\uBF94', '\uCF94', '\uDF94', '\uEF94', '\uFF94',
		'\u0F95', '\u1F95', '\u2F95', '\u3F95', '\u4F95', '\u5F95', '\u6F95', '\u7F95', '\u8F95', '\u9F95', '\uAF95', '\uBF95', '\uCF95', '\uDF95', '\uEF95', '\uFF95',
		'\u0F96', '\u1F96', '\u2F96', '\u3F96', '\u4F96', '\u5F96', '\u6F96', '\u7F96', '\u8F96', '\u9F96', '\uAF96', '\uBF96', '\uCF96', '\uDF96', '\uEF96', '\uFF96',
		'\u0F97', '\u1F97', '\u2F97', '\u3F97', '\u4F97', '\u5F97', '\u6F97', '\u7F97', '\u8F97', '\u9F97', '\uAF97', '\uBF97', '\uCF97', '\uDF97', '\uEF97', '\uFF97',
		'\u0F98', '\u1F98', '\u2F98', '\u3F98', '\u4F98', '\u5F98', '\u6F98', '\u7F98', '\u8F98', '\u9F98', '\uAF98', '\uBF98', '\uCF98', '\uDF98', '\uEF98', '\uFF98',
		'\u0F99', '\u1F99', '\u2F99', '\u3F99', '\u4F99', '\u5F99', '\u6F99', '\u7F99', '\u8F99', '\u9F99', '\uAF99', '\uBF99', '\uCF99', '\uDF99', '\uEF99', '\uFF99',
		'\u0F9A', '\u1F9A', '\u2F9A', '\u3F9A', '\u4F9A', '\u5F9A', '\u6F9A', '\u7F9A', '\u8F9A', '\u9F9A', '\uAF9A', '\uBF9A', '\uCF9A', '\uDF9A', '\uEF9A', '\uFF9A',
		'\u0F9B', '\u1F9B', '\u2F9B', '\u3F9B', '\u4F9B', '\u5F9B', '\u6F9B', '\u7F9B', '\u8F9B', '\u9F9B', '\uAF9B', '\uBF9B', '\uCF9B', '\uDF9B', '\uEF9B', '\uFF9B',
		'\u0F9C', '\u1F9C', '\u2F9C', '\u3F9C', '\u4F9C', '\u5F9C', '\u6F9C', '\u7F9C', '\u8F9C', '\u9F9C', '\uAF9C', '\uBF9C', '\uCF9C', '\uDF9C', '\uEF9C', '\uFF9C',
		'\u0F9D', '\u1F9D', '\u2F9D', '\u3F9D', '\u4F9D', '\u5F9D', '\u6F9D', '\u7F9D', '\u8F9D', '\u9F9D', '\uAF9D', '\uBF9D', '\uCF9D', '\uDF9D', '\uEF9D', '\uFF9D',
		'\u0F9E', '\u1F9E', '\u2F9E', '\u3F9E', '\u4F9E', '\u5F9E', '\u6F9E', '\u7F9E', '\u8F9E', '\u9F9E', '\uAF9E', '\uBF9E', '\uCF9E', '\uDF9E', '\uEF9E', '\uFF9E',
		'\u0FB4', '\u1FB4', '\u2FB4', '\u3FB4', '\u4FB4', '\u5FB4', '\u6FB4', '\u7FB4', '\u8FB4', '\u9FB4', '\uAFB4', '\uBFB4', '\uCFB4', '\uDFB4', '\uEFB4', '\uFFB4',
		'\u0FB5', '\u1FB5', '\u2FB5', '\u3FB5', '\u4FB5', '\u5FB5', '\u6FB5', '\u7FB5', '\u8FB5', '\u9FB5', '\uAFB5', '\uBFB5', '\uCFB5', '\uDFB5', '\uEFB5', '\uFFB5',
		'\u0FB6', '\u1FB6', '\u2FB6', '\u3FB6', '\u4FB6', '\u5FB6', '\u6FB6', '\u7FB6', '\u8FB6', '\u9FB6', '\uAFB6', '\uBFB6', '\uCFB6', '\uDFB6', '\uEFB6', '\uFFB6',
		'\u0FB7', '\u1FB7', '\u2FB7', '\u3FB7', '\u4FB7', '\u5FB7', '\u6FB7', '\u7FB7', '\u8FB7', '\u9FB7', '\uAFB7', '\uBFB7', '\uCFB7', '\uDFB7', '\uEFB7', '\uFFB7',
		'\u0FB8', '\u1FB8', '\u2FB8', '\u3FB8', '\u4FB8', '\u5FB8', '\u6FB8', '\u7FB8', '\u8FB8', '\u9FB8', '\uAFB8', '\uBFB8', '\uCFB8', '\uDFB8', '\uEFB8', '\uFFB8',
		'\u0FB9', '\u1FB9', '\u2FB9', '\u3FB9', '\u4FB9', '\u5FB9', '\u6FB9', '\u7FB9', '\u8FB9', '\u9FB9', '\uAFB9', '\uBFB9', '\uCFB9', '\uDFB9', '\uEFB9', '\uFFB9',
		'\u0FBA', '\u1FBA', '\u2FBA', '\u3FBA', '\u4FBA', '\u5FBA', '\u6FBA', '\u7FBA', '\u8FBA', '\u9FBA', '\uAFBA', '\uBFBA', '\uCFBA', '\uDFBA', '\uEFBA', '\uFFBA',
		'\u0FBC', '\u1FBC', '\u2FBC', '\u3FBC', '\u4FBC', '\u5FBC', '\u6FBC', '\u7FBC', '\u8FBC', '\u9FBC', '\uAFBC', '\uBFBC', '\uCFBC', '\uDFBC', '\uEFBC', '\uFFBC',
		'\u0FBD', '\u1FBD', '\u2FBD', '\u3FBD', '\u4FBD', '\u5FBD', '\u6FBD', '\u7FBD', '\u8FBD', '\u9FBD', '\uAFBD', '\uBFBD', '\uCFBD', '\uDFBD', '\uEFBD', '\uFFBD',
	};

	/// <summary>
	/// Holds 41 rows, 656 entries, covering 0F34–0F3F, 0F44–0F48, 0F64–0F6F and 0F74–0F7F, each
	/// across all 16 leading hex digits. Its last twelve rows are the same as the first twelve
	/// softbank rows. Because softbank is checked first, those chars never reach this test.
	/// Removing either copy alone does not change the result, since both branches return false.
	/// </summary>
	static char[] auPictorialSymbol = {
		'\u0F34', '\u1F34', '\u2F34', '\u3F34', '\u4F34', '\u5F34', '\u6F34', '\u7F34', '\u8F34', '\u9F34', '\uAF34', '\uBF34', '\uCF34', '\uDF34', '\uEF34', '\uFF34',
		'\u0F35', '\u1F35', '\u2F35', '\u3F35', '\u4F35', '\u5F35', '\u6F35', '\u7F35', '\u8F35', '\u9F35', '\uAF35', '\uBF35', '\uCF35', '\uDF35', '\uEF35', '\uFF35',
		'\u0F36', '\u1F36', '\u2F36', '\u3F36', '\u4F36', '\u5F36', '\u6F36', '\u7F36', '\u8F36', '\u9F36', '\uAF36', '\uBF36', '\uCF36', '\uDF36', '\uEF36', '\uFF36',
		'\u0F37', '\u1F37', '\u2F37', '\u3F37', '\u4F37', '\u5F37', '\u6F37', '\u7F37', '\u8F37', '\u9F37', '\uAF37', '\uBF37', '\uCF37', '\uDF37', '\uEF37', '\uFF37',
		'\u0F38', '\u1F38', '\u2F38', '\u3F38', '\u4F38', '\u5F38', '\u6F38', '\u7F38', '\u8F38', '\u9F38', '\uAF38', '\uBF38', '\uCF38', '\uDF38', '\uEF38', '\uFF38',
		'\u0F39', '\u1F39', '\u2F39', '\u3F39', '\u4F39', '\u5F39', '\u6F39', '\u7F39', '\u8F39', '\u9F39', '\uAF39', '\uBF39', '\uCF39', '\uDF39', '\uEF39', '\uFF39',
		'\u0F3A', '\u1F3A', '\u2F3A', '\u3F3A', '\u4F3A', '\u5F3A', '\u6F3A', '\u7F3A', '\u8F3A', '\u9F3A', '\uAF3A', '\uBF3A', '\uCF3A', '\uDF3A', '\uEF3A', '\uFF3A',
		'\u0F3B', '\u1F3B', '\u2F3B', '\u3F3B', '\u4F3B', '\u5F3B', '\u6F3B', '\u7F3B', '\u8F3B', '\u9F3B', '\uAF3B', '\uBF3B', '\uCF3B', '\uDF3B', '\uEF3B', '\uFF3B',
		'\u0F3C', '\u1F3C', '\u2F3C', '\u3F3C', '\u4F3C', '\u5F3C', '\u6F3C', '\u7F3C', '\u8F3C', '\u9F3C', '\uAF3C', '\uBF3C', '\uCF3C', '\uDF3C', '\uEF3C', '\uFF3C',
		'\u0F3D', '\u1F3D', '\u2F3D', '\u3F3D', '\u4F3D', '\u5F3D', '\u6F3D', '\u7F3D', '\u8F3D', '\u9F3D', '\uAF3D', '\uBF3D', '\uCF3D', '\uDF3D', '\uEF3D', '\uFF3D',
		'\u0F3E', '\u1F3E', '\u2F3E', '\u3F3E', '\u4F3E', '\u5F3E', '\u6F3E', '\u7F3E', '\u8F3E', '\u9F3E', '\uAF3E', '\uBF3E', '\uCF3E', '\uDF3E', '\uEF3E', '\uFF3E',
		'\u0F3F', '\u1F3F', '\u2F3F', '\u3F3F', '\u4F3F', '\u5F3F', '\u6F3F', '\u7F3F', '\u8F3F', '\u9F3F', '\uAF3F', '\uBF3F', '\uCF3F', '\uDF3F', '\uEF3F', '\uFF3F',
		'\u0F44', '\u1F44', '\u2F44', '\u3F44', '\u4F44', '\u5F44', '\u6F44', '\u7F44', '\u8F44', '\u9F44', '\uAF44', '\uBF44', '\uCF44', '\uDF44', '\uEF44', '\uFF44',
		'\u0F45', '\u1F45', '\u2F45', '\u3F45', '\u4F45', '\u5F45', '\u6F45', '\u7F45', '\u8F45', '\u9F45', '\uAF45', '\uBF45', '\uCF45', '\uDF45', '\uEF45', '\uFF45',
		'\u0F46', '\u1F46', '\u2F46', '\u3F46', '\u4F46', '\u5F46', '\u6F46', '\u7F46', '\u8F46', '\u9F46', '\uAF46', '\uBF46', '\uCF46', '\uDF46', '\uEF46', '\uFF46',
		'\u0F47', '\u1F47', '\u2F47', '\u3F47', '\u4F47', '\u5F47', '\u6F47', '\u7F47', '\u8F47', '\u9F47', '\uAF47', '\uBF47', '\uCF47', '\uDF47', '\uEF47', '\uFF47',
		'\u0F48', '\u1F48', '\u2F48', '\u3F48', '\u4F48', '\u5F48', '\u6F48', '\u7F48', '\u8F48', '\u9F48', '\uAF48', '\uBF48', '\uCF48', '\uDF48', '\uEF48', '\uFF48',
		'\u0F64', '\u1F64', '\u2F64', '\u3F64', '\u4F64', '\u5F64', '\u6F64', '\u7F64', '\u8F64', '\u9F64', '\uAF64', '\uBF64', '\uCF64', '\uDF64', '\uEF64', '\uFF64',
		'\u0F65', '\u1F65', '\u2F65', '\u3F65', '\u4F65', '\u5F65', '\u6F65', '\u7F65', '\u8F65', '\u9F65', '\uAF65', '\uBF65', '\uCF65', '\uDF65', '\uEF65', '\uFF65',
		'\u0F66', '\u1F66', '\u2F66', '\u3F66', '\u4F66', '\u5F66', '\u6F66', '\u7F66', '\u8F66', '\u9F66', '\uAF66', '\uBF66', '\uCF66', '\uDF66', '\uEF66', '\uFF66',
		'\u0F67', '\u1F67', '\u2F67', '\u3F67', '\u4F67', '\u5F67', '\u6F67', '\u7F67', '\u8F67', '\u9F67', '\uAF67', '\uBF67', '\uCF67', '\uDF67', '\uEF67', '\uFF67',
		'\u0F68', '\u1F68', '\u2F68', '\u3F68', '\u4F68', '\u5F68', '\u6F68', '\u7F68', '\u8F68', '\u9F68', '\uAF68', '\uBF68', '\uCF68', '\uDF68', '\uEF68', '\uFF68',
		'\u0F69', '\u1F69', '\u2F69', '\u3F69', '\u4F69', '\u5F69', '\u6F69', '\u7F69', '\u8F69', '\u9F69', '\uAF69', '\uBF69', '\uCF69', '\uDF69', '\uEF69', '\uFF69',
		'\u0F6A', '\u1F6A', '\u2F6A', '\u3F6A', '\u4F6A', '\u5F6A', '\u6F6A', '\u7F6A', '\u8F6A', '\u9F6A', '\uAF6A', '\uBF6A', '\uCF6A', '\uDF6A', '\uEF6A', '\uFF6A',
		'\u0F6B', '\u1F6B', '\u2F6B', '\u3F6B', '\u4F6B', '\u5F6B', '\u6F6B', '\u7F6B', '\u8F6B', '\u9F6B', '\uAF6B', '\uBF6B', '\uCF6B', '\uDF6B', '\uEF6B', '\uFF6B',
		'\u0F6C', '\u1F6C', '\u2F6C', '\u3F6C', '\u4F6C', '\u5F6C', '\u6F6C', '\u7F6C', '\u8F6C', '\u9F6C', '\uAF6C', '\uBF6C', '\uCF6C', '\uDF6C', '\uEF6C', '\uFF6C',
		'\u0F6D', '\u1F6D', '\u2F6D', '\u3F6D', '\u4F6D', '\u5F6D', '\u6F6D', '\u7F6D', '\u8F6D', '\u9F6D', '\uAF6D', '\uBF6D', '\uCF6D', '\uDF6D', '\uEF6D', '\uFF6D',
		'\u0F6E', '\u1F6E', '\u2F6E', '\u3F6E', '\u4F6E', '\u5F6E', '\u6F6E', '\u7F6E', '\u8F6E', '\u9F6E', '\uAF6E', '\uBF6E', '\uCF6E', '\uDF6E', '\uEF6E', '\uFF6E',
		'\u0F6F', '\u1F6F', '\u2F6F', '\u3F6F', '\u4F6F', '\u5F6F', '\u6F6F', '\u7F6F', '\u8F6F', '\u9F6F', '\uAF6F', '\uBF6F', '\uCF6F', '\uDF6F', '\uEF6F', '\uFF6F',
		'\u0F74', '\u1F74', '\u2F74', '\u3F74', '\u4F74', '\u5F74', '\u6F74', '\u7F74', '\u8F74', '\u9F74', '\uAF74', '\uBF74', '\uCF74', '\uDF74', '\uEF74', '\uFF74',
		'\u0F75', '\u1F75', '\u2F75', '\u3F75', '\u4F75', '\u5F75', '\u6F75', '\u7F75', '\u8F75', '\u9F75', '\uAF75', '\uBF75', '\uCF75', '\uDF75', '\uEF75', '\uFF75',
		'\u0F76', '\u1F76', '\u2F76', '\u3F76', '\u4F76', '\u5F76', '\u6F76', '\u7F76', '\u8F76', '\u9F76', '\uAF76', '\uBF76', '\uCF76', '\uDF76', '\uEF76', '\uFF76',
		'\u0F77', '\u1F77', '\u2F77', '\u3F77', '\u4F77', '\u5F77', '\u6F77', '\u7F77', '\u8F77', '\u9F77', '\uAF77', '\uBF77', '\uCF77', '\uDF77', '\uEF77', '\uFF77',
		'\u0F78', '\u1F78', '\u2F78', '\u3F78', '\u4F78', '\u5F78', '\u6F78', '\u7F78', '\u8F78', '\u9F78', '\uAF78', '\uBF78', '\uCF78', '\uDF78', '\uEF78', '\uFF78',
		'\u0F79', '\u1F79', '\u2F79', '\u3F79', '\u4F79', '\u5F79', '\u6F79', '\u7F79', '\u8F79', '\u9F79', '\uAF79', '\uBF79', '\uCF79', '\uDF79', '\uEF79', '\uFF79',
		'\u0F7A', '\u1F7A', '\u2F7A', '\u3F7A', '\u4F7A', '\u5F7A', '\u6F7A', '\u7F7A', '\u8F7A', '\u9F7A', '\uAF7A', '\uBF7A', '\uCF7A', '\uDF7A', '\uEF7A', '\uFF7A',
		'\u0F7B', '\u1F7B', '\u2F7B', '\u3F7B', '\u4F7B', '\u5F7B', '\u6F7B', '\u7F7B', '\u8F7B', '\u9F7B', '\uAF7B', '\uBF7B', '\uCF7B', '\uDF7B', '\uEF7B', '\uFF7B',
		'\u0F7C', '\u1F7C', '\u2F7C', '\u3F7C', '\u4F7C', '\u5F7C', '\u6F7C', '\u7F7C', '\u8F7C', '\u9F7C', '\uAF7C', '\uBF7C', '\uCF7C', '\uDF7C', '\uEF7C', '\uFF7C',
		'\u0F7D', '\u1F7D', '\u2F7D', '\u3F7D', '\u4F7D', '\u5F7D', '\u6F7D', '\u7F7D', '\u8F7D', '\u9F7D', '\uAF7D', '\uBF7D', '\uCF7D', '\uDF7D', '\uEF7D', '\uFF7D',
		'\u0F7E', '\u1F7E', '\u2F7E', '\u3F7E', '\u4F7E', '\u5F7E', '\u6F7E', '\u7F7E', '\u8F7E', '\u9F7E', '\uAF7E', '\uBF7E', '\uCF7E', '\uDF7E', '\uEF7E', '\uFF7E',
		'\u0F7F', '\u1F7F', '\u2F7F', '\u3F7F', '\u4F7F', '\u5F7F', '\u6F7F', '\u7F7F', '\u8F7F', '\u9F7F', '\uAF7F', '\uBF7F', '\uCF7F', '\uDF7F', '\uEF7F', '\uFF7F',
	};

	static char[] docomoPictorialSymbol = {
		'\u0F89', '\u1F89', '\u2F89', '\u3F89', '\u4F89', '\u5F89', '\u6F89', '\u7F89', '\u8F89', '\u9F89', '\uAF89', '\uBF89', '\uCF89', '\uDF89', '\uEF89', '\uFF89',
		'\u0F8A', '\u1F8A', '\u2F8A', '\u3F8A', '\u4F8A', '\u5F8A', '\u6F8A', '\u7F8A', '\u8F8A', '\u9F8A', '\uAF8A', '\uBF8A', '\uCF8A', '\uDF8A', '\uEF8A', '\uFF8A',
		'\u0F8B', '\u1F8B', '\u2F8B', '\u3F8B', '\u4F8B', '\u5F8B', '\u6F8B', '\u7F8B', '\u8F8B', '\u9F8B', '\uAF8B', '\uBF8B', '\uCF8B', '\uDF8B', '\uEF8B', '\uFF8B',
		'\u0F8C', '\u1F8C', '\u2F8C', '\u3F8C', '\u4F8C', '\u5F8C', '\u6F8C', '\u7F8C', '\u8F8C', '\u9F8C', '\uAF8C', '\uBF8C', '\uCF8C', '\uDF8C', '\uEF8C', '\uFF8C',
		'\u0F8D', '\u1F8D', '\u2F8D', '\u3F8D', '\u4F8D', '\u5F8D', '\u6F8D', '\u7F8D', '\u8F8D', '\u9F8D', '\uAF8D', '\uBF8D', '\uCF8D', '\uDF8D', '\uEF8D', '\uFF8D',
		'\u0F8E', '\u1F8E', '\u2F8E', '\u3F8E', '\u4F8E', '\u5F8E', '\u6F8E', '\u7F8E', '\u8F8E', '\u9F8E', '\uAF8E', '\uBF8E', '\uCF8E', '\uDF8E', '\uEF8E', '\uFF8E',
		'\u0F8F', '\u1F8F', '\u2F8F', '\u3F8F', '\u4F8F', '\u5F8F', '\u6F8F', '\u7F8F', '\u8F8F', '\u9F8F', '\uAF8F', '\uBF8F', '\uCF8F', '\uDF8F', '\uEF8F', '\uFF8F',
		'\u0F94', '\u1F94', '\u2F94', '\u3F94', '\u4F94', '\u5F94', '\u6F94', '\u7F94', '\u8F94', '\u9F94', '\uAF94', '\uBF94', '\uCF94', '\uDF94', '\uEF94', '\uFF94',
		'\u0F95', '\u1F95', '\u2F95', '\u3F95', '\u4F95', '\u5F95', '\u6F95', '\u7F95', '\u8F95', '\u9F95', '\uAF95', '\uBF95', '\uCF95', '\uDF95', '\uEF95', '\uFF95',
		'\u0F96', '\u1F96', '\u2F96', '\u3F96', '\u4F96', '\u5F96', '\u6F96', '\u7F96', '\u8F96', '\u9F96', '\uAF96', '\uBF96', '\uCF96', '\uDF96', '\uEF96', '\uFF96',
		'\u0F97', '\u1F97', '\u2F97', '\u3F97', '\u4F97', '\u5F97', '\u6F97', '\u7F97', '\u8F97', '\u9F97', '\uAF97', '\uBF97', '\uCF97', '\uDF97', '\uEF97', '\uFF97',
		'\u0F98', '\u1F98', '\u2F98', '\u3F98', '\u4F98', '\u5F98', '\u6F98', '\u7F98', '\u8F98', '\u9F98', '\uAF98', '\uBF98', '\uCF98', '\uDF98', '\uEF98', '\uFF98',
		'\u0F99', '\u1F99', '\u2F99', '\u3F99', '\u4F99', '\u5F99', '\u6F99', '\u7F99', '\u8F99', '\u9F99', '\uAF99', '\uBF99', '\uCF99', '\uDF99', '\uEF99', '\uFF99',
		'\u0F9A', '\u1F9A', '\u2F9A', '\u3F9A', '\u4F9A', '\u5F9A', '\u6F9A', '\u7F9A', '\u8F9A', '\u9F9A', '\uAF9A', '\uBF9A', '\uCF9A', '\uDF9A', '\uEF9A', '\uFF9A',
		'\u0F9B', '\u1F9B', '\u2F9B', '\u3F9B', '\u4F9B', '\u5F9B', '\u6F9B', '\u7F9B', '\u8F9B', '\u9F9B', '\uAF9B', '\uBF9B', '\uCF9B', '\uDF9B', '\uEF9B', '\uFF9B',
		'\u0F9C', '\u1F9C', '\u2F9C', '\u3F9C', '\u4F9C', '\u5F9C', '\u6F9C', '\u7F9C', '\u8F9C', '\u9F9C', '\uAF9C', '\uBF9C', '\uCF9C', '\uDF9C', '\uEF9C', '\uFF9C',
		'\u0F9D', '\u1F9D', '\u2F9D', '\u3F9D', '\u4F9D', '\u5F9D', '\u6F9D', '\u7F9D', '\u8F9D', '\u9F9D', '\uAF9D', '\uBF9D', '\uCF9D', '\uDF9D', '\uEF9D', '\uFF9D',
		'\u0F9E', '\u1F9E', '\u2F9E', '\u3F9E', '\u4F9E', '\u5F9E', '\u6F9E', '\u7F9E', '\u8F9E', '\u9F9E', '\uAF9E', '\uBF9E', '\uCF9E', '\uDF9E', '\uEF9E', '\uFF9E',
		'\u0F9F', '\u1F9F', '\u2F9F', '\u3F9F', '\u4F9F', '\u5F9F', '\u6F9F', '\u7F9F', '\u8F9F', '\u9F9F', '\uAF9F', '\uBF9F', '\uCF9F', '\uDF9F', '\uEF9F', '\uFF9F',
	};

	//--------------------------------------------
	//絵文字かの判定
	//	true　: 絵文字でない
	//	false	: 絵文字
	//
	public static bool IsPictorialSymbol(char code)
	{
		// Convert.ToInt32 on a char gives its UTF-16 code unit, in the range 0 to 0xFFFF. The int
		// is used only to format the log line; the checks below compare the char itself. A code
		// point above U+FFFF can therefore only be tested one surrogate half per call.
		int iCode = Convert.ToInt32(code);
		
		LogHelper.Log("code 0x= " + iCode.ToString("X4"));

		//変換用のコードに上記でエラーが無かったら絵文字である
		if ( softbankPictorialSymbol.Contains<char>(code) )
		{
			//softbank
			return false; //絵文字である
		}
		else if ( auPictorialSymbol.Contains<char>(code) )
		{
			//au
			return false; //絵文字である
		}
		else if ( docomoPictorialSymbol.Contains<char>(code) )
		{
			//docomo
			return false; //絵文字である
		}
		//変換用のコードに見つからなかったら、絵文字でない
		else
		{
			return true; //絵文字でない
		}
	}
}
